using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace TechWriter.Tests
{
    public class CommonControlsTests
    {
        static Button FindButton(Control parent, string text) =>
            parent.Controls.Cast<Control>().Select(c => c is Button b && b.Text == text ? b : FindButton(c, text)).FirstOrDefault(b => b != null);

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
