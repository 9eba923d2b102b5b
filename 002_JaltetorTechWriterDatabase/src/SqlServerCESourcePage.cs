/*
 * Edits a SqlServerCESource, a database file path plus an optional password, on a wizard-style
 * page. Bind ties the file and password boxes two-way to the source and sets the password checkbox
 * from whether a password is already stored. The checkbox handler then enables or clears the
 * password box. IsValid requires an existing file. Layout records the starting geometry that
 * Resize later uses to stretch the boxes and shift the Select button.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// This source page provides the user interface for collecting a SQL Server Compact
    /// database connection. A SQL Server Compact Edition database connection requires a 
    /// file location and an optional password.
    /// </summary>
    public partial class SqlServerCESourcePage : UserControl, IPropertyControl
    {
        private SqlServerCESource mSource;
        private string mHeading;
        private string mSummary;
        /// <summary>
        /// A zero height means the starting geometry is not captured yet, so the Resize handler
        /// leaves everything alone until the Layout handler fills these fields.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalSqlServerCeFileWidth;
        private int mOriginalPasswordWidth;
        private int mOriginalSelectLeft;

        public string Heading
        {
            get { return mHeading; }
            set { mHeading = value; }
        }

        public string Summary
        {
            get { return mSummary; }
            set { mSummary = value; }
        }

        public bool Skip
        {
            get { return false; }
        }

        /// <summary>
        /// Creates an instance of the page configured to edit the specified source.
        /// </summary>
        public SqlServerCESourcePage(SqlServerCESource source)
        {
            InitializeComponent();
            Heading = "Setup SQL Server Compact Connection";
            Summary = "Select the SQL Server Compact Database File";
            Bind(source);
        }

        public void Bind(Project project, Source source)
        {
            Bind(source);
        }

        public void Bind(Source source)
        {
            // The as cast turns a source of any other type into null, so the next overload throws
            // ArgumentNullException for it.
            Bind(source as SqlServerCESource);
        }

        public void Bind(SqlServerCESource source)
        {
            if (source == null) throw new ArgumentNullException("source");
            mSource = source;
            this.BindField(mSqlServerCEFile, "Text", mSource, "SqlServerCEFile");
            this.BindField(mPassword, "Text", mSource, "DatabasePassword");
            // Binding comes first so that the CheckedChanged handler, if the state changes, acts
            // on the bound box. A blank or whitespace password leaves the box unchecked. If the
            // box was already unchecked, no event fires, and the password box keeps its current
            // enabled state.
            if (mSource.DatabasePassword != null && mSource.DatabasePassword.Trim().Length > 0)
            {
                mPasswordSecurity.Checked = true;
            }
            else
            {
                mPasswordSecurity.Checked = false;
            }
        }

        private void SqlServerCeSourcePage_Load(object sender, EventArgs e)
        {
            mSqlServerCEFile.Focus();
        }

        /// <summary>
        /// Clearing first lets Bind run again without a duplicate binding on Text.
        /// OnPropertyChanged writes each edit straight to the source.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Determines if the source page is valid.
        /// </summary>
        public bool IsValid(bool suppressMessages)
        {
            // An empty or whitespace path fails first, then a path with no file behind it. The
            // password is not checked.
            if (mSqlServerCEFile.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                    MessageBox.Show("SQL Server Compact file must be selected.", "Missing Sql Server Compact File",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!System.IO.File.Exists(mSqlServerCEFile.Text))
            {
                if (!suppressMessages)
                    MessageBox.Show(String.Format("SQL Server Compact file {0} does not exist.", mSqlServerCEFile.Text), "Invalid Sql Server Compact File",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void mSqlServerCESelectButton_Click(object sender, EventArgs e)
        {
            // Only an OK result copies the path, and the binding carries it on to the source.
            DialogResult result = mOpenSqlServerCEFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                mSqlServerCEFile.Text = mOpenSqlServerCEFileDialog.FileName;
            }
        }

        private void mPasswordSecurity_CheckedChanged(object sender, EventArgs e)
        {
            mPassword.Enabled = mPasswordSecurity.Checked;
            mDatabasePasswordLabel.Enabled = mPasswordSecurity.Checked;
            // Clearing the text when unchecked also clears DatabasePassword through the binding,
            // so a hidden password is not kept.
            if (!mPasswordSecurity.Checked)
            {
                mPassword.Text = null;
            }
        }

        private void SqlServerCeSourcePage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                int height = this.Height;
                int widthGrowth = this.Width - mOriginalWidth;

                // Widening from 424 to 524 gives growth 100: the file box goes from 334 to 434,
                // the Select button's left edge from 354 to 454, and the password box from 179 to
                // 279.
                mPassword.Width = mOriginalPasswordWidth + widthGrowth;
                mSqlServerCEFile.Width = mOriginalSqlServerCeFileWidth + widthGrowth;
                mSqlServerCESelectButton.Left = mOriginalSelectLeft + widthGrowth;
            }
        }

        private void SqlServerCeSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;

                mOriginalPasswordWidth = mPassword.Width;
                mOriginalSqlServerCeFileWidth = mSqlServerCEFile.Width;
                mOriginalSelectLeft = mSqlServerCESelectButton.Left;
            }
        }
    }
}
