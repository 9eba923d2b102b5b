using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace TechWriter.Tests
{
    public class CommonControlsTests
    {
        class Page : WizardPageBase { public bool Valid; public override bool IsValid(bool suppressMessages) => Valid; }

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
