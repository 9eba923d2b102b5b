using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace TechWriter.Tests
{
    public class CommonControlsTests
    {
        class Page : WizardPageBase { public bool Valid; public override bool IsValid(bool suppressMessages) => Valid; }
        class Tree : AdvTree { public void Drop(DragEventArgs e) => OnDragDrop(e); }

        static Button FindButton(Control parent, string text) =>
            parent.Controls.Cast<Control>().Select(c => c is Button b && b.Text == text ? b : FindButton(c, text)).FirstOrDefault(b => b != null);

        [Fact]
        public void WizardNextWaitsForAValidPage()
        {
            Page first = new Page(), second = new Page();
            using (var wizard = new WizardDialog { Pages = new List<WizardPageBase> { first, second } })
            {
                wizard.CurrentPageIndex = 0;
                wizard.Show();
                FindButton(wizard, "&Next >").PerformClick();
                Assert.Equal(0, wizard.CurrentPageIndex);
                first.Valid = true;
                FindButton(wizard, "&Next >").PerformClick();
                Assert.Equal(1, wizard.CurrentPageIndex);
                Assert.True(wizard.LastPage);
            }
        }

        [Fact]
        public void DroppedNodeIsMovedBeforeAfterNodeDrop()
        {
            using (var form = new Form())
            {
                var tree = new Tree { Dock = DockStyle.Fill, AllowDrop = true };
                Node topic = new Node("topic"), child = new Node("child"), target = new Node("target");
                topic.Nodes.Add(child);
                tree.Nodes.AddRange(new[] { topic, target });
                form.Controls.Add(tree);
                form.Show();
                string seen = null;
                tree.AfterNodeDrop += (s, e) => seen = e.OldParentNode.Text + ">" + e.NewParentNode.Text + ":" + child.Parent.Text;
                Point at = tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                tree.Drop(new DragEventArgs(new DataObject(child), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal("topic>target:target", seen);
            }
        }

        [Fact]
        public void StopImmediatelyEndsWorkWithoutCompleting()
        {
            var worker = new ExtendedBackgroundWorker();
            var started = new ManualResetEvent(false);
            bool completed = false;
            worker.DoWork += (s, e) => { started.Set(); while (true) Thread.Sleep(10); };
            worker.RunWorkerCompleted += (s, e) => completed = true;
            worker.RunWorkerAsync();
            started.WaitOne();
            worker.StopImmediately();
            for (int i = 0; i < 100 && worker.IsBusy; i++) Thread.Sleep(20);
            Assert.False(worker.IsBusy);
            Assert.False(completed);
        }
    
        [Fact]
        public void LayoutDialogMoveUpReordersTheSettings()
        {
            var root = new LayoutProperty();
            root.AddProperty("Description", "Description", null);
            root.AddProperty("Columns", "Columns", null);
            var settings = new List<LayoutSetting> { new LayoutSetting("Description"), new LayoutSetting("Columns") };
            using (var dialog = new LayoutDialog(false))
            {
                dialog.Bind(settings, root.Properties.Values.ToDictionary(p => p.PropertyType), "Topic Layout");
                dialog.Show();
                var grid = (DataGridView)dialog.Controls.Find("mLayoutGrid", true)[0];
                grid.CurrentCell = grid.Rows[1].Cells[0];
                FindButton(dialog, "Move Up").PerformClick();
                Assert.Equal("Columns,Description", string.Join(",", settings.Select(s => s.PropertyType)));
            }
        }
    }
}
