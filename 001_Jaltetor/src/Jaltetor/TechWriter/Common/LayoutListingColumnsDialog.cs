/*
 * Lets the user edit a list of listing-table column widths, one grid row per column, where column
 * 1 shows the 1-based position and column 2 the editable width. OK only closes the form once every
 * width parses as a whole number and the widths sum to exactly 100. The caller is expected to read
 * GetColumns after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    public partial class LayoutListingColumnsDialog : Form
    {
        #region Construction
        public LayoutListingColumnsDialog(List<int> columns)
        {
            InitializeComponent();

            // Initialize and populate the grid.
            mColumnWidths.Rows.Clear();

            // DataGridViewRowCollection.Add(int) throws when the count is below 1, so an empty
            // list skips it and the grid stays empty.
            if (columns.Count > 0)
            {
                // Create the number of rows.  Setting number of
                // columns doesn't work because user has option to
                // change it.
                mColumnWidths.Rows.Add(columns.Count);
            }

            for (int i = 0; i < columns.Count; i++)
            {
                // Widths 50, 30, 20 fill rows "1"/"50", "2"/"30" and "3"/"20".
                mColumnWidths.Rows[i].Cells[0].Value = (i + 1).ToString();
                mColumnWidths.Rows[i].Cells[1].Value = columns[i].ToString();
            }
        }
        #endregion
        public List<int> GetColumns()
        {
            List<int> columns = new List<int>();

            for (int i = 0; i < mColumnWidths.RowCount; i++)
            {
                // A null cell becomes 0 here; text that is not a number would throw, which is why
                // the OK handler checks every row first.
                columns.Add(Convert.ToInt32(mColumnWidths.Rows[i].Cells[1].Value));
            }

            return columns;
        }
        private void mOkayButton_Click(object sender, EventArgs e)
        {
            // Widths 40, 40 and 30 total 110, so the message appears and the dialog stays open for
            // correction.
            int total = 0;

            for (int i = 0; i < mColumnWidths.RowCount; i++)
            {
                try
                {
                    total += Convert.ToInt32(mColumnWidths.Rows[i].Cells[1].Value);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    MessageBox.Show(String.Format("Width in row {0} is not a valid whole number.", i + 1),
                                    "Invalid Column Width",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                    // Stops at the first bad row, so later rows are not checked until this one is
                    // corrected.
                    return;
                }
            }

            if (total != 100)
            {
                MessageBox.Show(String.Format("Column width total equals {0}.  Widths must add up to 100.", total),
                                "Total Width Not Equal to 100%",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #region Dialog Controls
        private void mCancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
