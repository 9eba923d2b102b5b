/*
 * Asks for the size of a new table with two spin boxes, laid out by EditorDialog, that start at 3
 * rows and 2 columns and never go below 1.
 */
using System.Windows.Forms;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// Asks for the number of rows and columns of a new table.
	/// </summary>
	public class InsertTableDialog : Form
	{
		private NumericUpDown mRows = new NumericUpDown();
		private NumericUpDown mColumns = new NumericUpDown();

		public InsertTableDialog()
		{
			Text = "Insert Table";
			EditorDialog.Layout(this, new Control[] { new Label { Text = "Rows:" }, mRows, new Label { Text = "Columns:" }, mColumns });
			// The minimum of 1 keeps a table from having zero rows or columns.
			mRows.Minimum = mColumns.Minimum = 1;
			mRows.Value = 3;
			mColumns.Value = 2;
		}

		public int Rows
		{
			get { return (int)mRows.Value; }
			// A value below 1 or above the control's Maximum (left at NumericUpDown's default of
			// 100) throws ArgumentOutOfRangeException.
			set { mRows.Value = value; }
		}

		public int Columns
		{
			get { return (int)mColumns.Value; }
			set { mColumns.Value = value; }
		}
	}
}
