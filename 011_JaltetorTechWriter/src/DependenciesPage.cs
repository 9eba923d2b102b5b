/*
 * A wizard page asks how to handle the schema sources that a parent source depends on: merge them,
 * add them separately, or ignore them. Bind fills a two-column table with one row per source and
 * binds the grid to it. The four radio buttons either overwrite every row's Action cell or, in
 * advanced mode, let the user edit each cell. IncludedSources and MergedSources read the table
 * back by row index, so Bind must run first and the row order must match mSources. Layout records
 * the starting sizes once, and Resize grows the grid by the same amount the page grows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.WebService;

namespace Jaltetor.TechWriter
{
    public partial class DependenciesPage : WizardPageBase
    {
        /// <summary>
        /// Parallel to mActionTable: row i describes mSources[i].
        /// </summary>
        private List<Source> mSources;
        private DataTable mActionTable;

        public DependenciesPage()
        {
            InitializeComponent();
        }

        private void DependenciesPage_Resize(object sender, EventArgs e)
        {
            // Zero means Layout has not yet captured a baseline. Example: if the page grows from
            // 407x261 to 507x300, a 349x127 grid becomes 449x166.
            if (mOriginalHeight != 0)
            {
                int changeInHeight = this.Height - mOriginalHeight;
                mDependencies.Height = mOriginalDependenciesHeight + changeInHeight;
                int changeInWidth = this.Width - mOriginalWidth;
                mDependencies.Width = mOriginalDependenciesWidth + changeInWidth;
            }
        }

        public void Bind(Source parent, List<Source> sources)
        {
            mSources = sources;

            // Merging is only offered when there is at least one dependency and the parent is a
            // WebServiceSource. Checking the button here raises mMergeTogether_CheckedChanged
            // against whatever rows the grid holds at that moment.
            if ((mSources.Count > 0) && (parent is WebServiceSource))
            {
                mMergeTogether.Enabled = true;
                mMergeTogether.Checked = true;
            }
            else
            {
                mMergeTogether.Enabled = false;
            }

            // The combo items are rebuilt so that "Merge" is only listed when merging is enabled,
            // which keeps each row's default value among the choices.
            Action.Items.Clear();
            if (mMergeTogether.Enabled)
            {
                Action.Items.Add("Merge");
            }
            Action.Items.Add("Add");
            Action.Items.Add("Ignore");

            mActionTable = new DataTable();
            mActionTable.Columns.Add("Location");
            mActionTable.Columns.Add("Action");
            foreach (Source s in sources)
            {
                DataRow row = mActionTable.NewRow();
                // The default action is "Merge" when merging is enabled and "Add" otherwise. An
                // empty list gives an empty table.
                row.ItemArray = new object[] { s.Location, (mMergeTogether.Enabled ? "Merge" : "Add") };
                mActionTable.Rows.Add(row);
            }
            // With auto-generation off, the designer columns bind through their DataPropertyName
            // values "Location" and "Action" instead of new columns being generated.
            mDependencies.AutoGenerateColumns = false;
            mDependencies.DataSource = mActionTable;
            mDependencies.Columns[1].Selected = true;
            // The Action column stays read-only until the advanced radio button is checked.
            mDependencies.Columns[1].ReadOnly = true;
        }

        /// <summary>
        /// Returns the sources whose row is set to "Add". Rows set to "Ignore" appear in neither
        /// this list nor MergedSources.
        /// </summary>
        public List<Source> IncludedSources
        {
            get
            {
                List<Source> includedSources = new List<Source>();
                for (int i = 0; i < mSources.Count; i++)
                {
                    DataRow row = mActionTable.Rows[i];
                    // The cast works because Columns.Add(string) creates string-typed columns. The
                    // match is exact against the enum names that the handlers write.
                    if ((string)row["Action"] == "Add")
                    {
                        includedSources.Add(mSources[i]);
                    }
                }
                return includedSources;
            }
        }

        public List<Source> MergedSources
        {
            get
            {
                List<Source> mergedSources = new List<Source>();
                for (int i = 0; i < mSources.Count; i++)
                {
                    DataRow row = mActionTable.Rows[i];
                    if ((string)row["Action"] == "Merge")
                    {
                        mergedSources.Add(mSources[i]);
                    }
                }
                return mergedSources;
            }
        }

        /// <summary>
        /// The page is valid once any of the four options is checked. suppressMessages only hides
        /// the warning dialog.
        /// </summary>
        public override bool IsValid(bool suppressMessages)
        {
            if (!mAddSeparately.Checked && !mMergeTogether.Checked && !mIgnoreAll.Checked && !mAdvanced.Checked)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("An action for handling dependencies must be selected.", "No Action Specified", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        private void DependenciesPage_Layout(object sender, LayoutEventArgs e)
        {
            // Captures the baseline sizes once, on the first layout pass.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
                mOriginalDependenciesWidth = mDependencies.Width;
                mOriginalDependenciesHeight = mDependencies.Height;
            }
        }

        private void mAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking makes the column read-only again but keeps the values the user chose.
            mDependencies.Columns[1].ReadOnly = !mAdvanced.Checked;
        }

        private void mAddSeparately_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the name of the Add enum member into column 1, the Action column, of every
            // grid row.
            for (int i = 0; i < mDependencies.RowCount; i++)
            {
                mDependencies[1, i].Value = DependencyAction.Add.ToString();
            }
        }

        private void mMergeTogether_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < mDependencies.RowCount; i++)
            {
                mDependencies[1, i].Value = DependencyAction.Merge.ToString();
            }
        }

        private void mIgnoreAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < mDependencies.RowCount; i++)
            {
                mDependencies[1, i].Value = DependencyAction.Ignore.ToString();
            }
        }

        private void mDependencies_Click(object sender, EventArgs e)
        {
            // Clicking a read-only grid switches to advanced mode, which makes the Action column
            // editable.
            if (mDependencies.Columns[1].ReadOnly)
            {
                mAdvanced.Checked = true;
            }
        }

    }
}
