// Stand-in for the DevComponents DotNetBar grid and list controls: DataGridViewX on DataGridView, ListViewEx on ListView.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
    }

    public class ListViewEx : ListView
    {
    }
}
