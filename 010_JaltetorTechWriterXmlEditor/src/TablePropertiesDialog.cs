/*
 * Builds one labelled 0 to 100 spin box for each width in the given list, and GetColumns reads
 * them back in the same order, so index i of the result is column i + 1 in the dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// Edits the width of each table column, in percent.
	/// </summary>
	public class TablePropertiesDialog : Form
	{
		private List<NumericUpDown> mWidths = new List<NumericUpDown>();

		public TablePropertiesDialog(List<int> widths)
		{
			Text = "Table Properties";
			List<Control> controls = new List<Control>();
			for (int i = 0; i < widths.Count; i++)
			{
				// Maximum is set before Value in the initializer, so widths up to 100 are
				// accepted; a width below 0 or above 100 throws.
				NumericUpDown width = new NumericUpDown { Maximum = 100, Value = widths[i] };
				mWidths.Add(width);
				controls.Add(new Label { Text = string.Format("Column {0} (%):", i + 1) });
				controls.Add(width);
			}
			EditorDialog.Layout(this, controls.ToArray());
		}

		public List<int> GetColumns()
		{
			List<int> columns = new List<int>();
			foreach (NumericUpDown width in mWidths)
			{
				columns.Add((int)width.Value);
			}
			return columns;
		}
	}
}
