/*
 * A WinForms settings page that edits an AccessSource through two-way data bindings. Bind attaches
 * the text boxes and check boxes to the source's properties, so the source is updated as each
 * control changes, then sets the two security check boxes from the values already stored. The
 * check-box handlers keep workgroup security and database-password security mutually exclusive and
 * clear the fields of whichever one is turned off, and an .accdb file name turns workgroup
 * security off. IsValid checks the file paths. Layout records the designer sizes once so that
 * Resize can stretch the path boxes and move the Select buttons by the width gained.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    public class AccessSourcePage : UserControl, IPropertyControl
    {
        /// <summary>
        /// The source the controls are bound to; each call to Bind replaces it.
        /// </summary>
        AccessSource mSource;
        /// <summary>
        /// Zero means Layout has not yet captured the baseline sizes, and Resize does nothing until
        /// then.
        /// </summary>
        int mOriginalHeight = 0;
        int mOriginalWidth = 0;
        int mOriginalAccessFileWidth;
        int mOriginalWorkGroupFileWidth;
        /// <summary>
        /// Both Select buttons are moved from this one left-edge baseline.
        /// </summary>
        int mOriginalSelectLeft;

        private IContainer components = null;
        private Label mAccessFileLabel;
        private Label mUserNameLabel;
        private Label mPasswordLabel;
        private TextBox mAccessFile;
        private TextBox mUserName;
        private TextBox mPassword;
        private Button mAccessSelectButton;
        private OpenFileDialog mOpenAccessFileDialog;
        private Label mWorkGroupFileLabel;
        private TextBox mWorkGroupFile;
        private Button mWorkgroupSelectButton;
        private OpenFileDialog mOpenWorkgroupFileDialog;
        private TextBox mDatabasePassword;
        private Label mDatabasePasswordLabel;
        private CheckBox mPasswordSecurity;
        private CheckBox mAccessSecurity;
        private CheckBox mMapQueriesToViewsAndProcedures;
        private CheckBox mDocumentExtendedObjects;

        public string Heading { get { return mHeading; } set { mHeading = value; } }
        string mHeading;

        public string Summary { get { return mSummary; } set { mSummary = value; } }
        string mSummary;
        
        /// <summary>
        /// Constant false for this page.
        /// </summary>
        public bool Skip { get { return false; } }

        public AccessSourcePage(AccessSource source)
        {
            InitializeComponent();
            Heading = "Setup Access Connection";
            Summary = "Select the Access database file and specify optional security settings.";
            Bind(source);
        }

        /// <summary>
        /// IPropertyControl entry point; a source that is not an AccessSource becomes null through
        /// the as-cast, so Bind throws ArgumentNullException.
        /// </summary>
        public void Bind(Project project, Source source)
        {
            Bind(source as AccessSource);
        }

        public void Bind(AccessSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            mSource = source;
            BindField(mAccessFile, "Text", mSource, "AccessFile");
            BindField(mMapQueriesToViewsAndProcedures, "Checked", mSource, "MapQueriesToViewsAndProcedures");
            BindField(mDocumentExtendedObjects, "Checked", mSource, "DocumentExtendedObjects");
            BindField(mUserName, "Text", mSource, "UserName");
            BindField(mPassword, "Text", mSource, "Password");
            BindField(mDatabasePassword, "Text", mSource, "DatabasePassword");
            BindField(mWorkGroupFile, "Text", mSource, "WorkGroupFile");
            // The security check boxes are set from the source, not bound to it. Workgroup
            // security is on when WorkGroupFile holds any non-whitespace text, and setting Checked
            // runs mAccessSecurity_CheckedChanged only when the value actually changes.
            if (mSource.WorkGroupFile != null && mSource.WorkGroupFile.Trim().Length > 0)
            {
                mAccessSecurity.Checked = true;
            }
            else
            {
                mAccessSecurity.Checked = false;
            }
            // This runs after the workgroup test, so a source with both a workgroup file and a
            // database password ends with password security on. Its handler then unchecks
            // workgroup security, and that clears the workgroup file, user name and password
            // through the bindings.
            if (!String.IsNullOrEmpty(mSource.DatabasePassword))
            {
                mPasswordSecurity.Checked = true;
            }
            else
            {
                mPasswordSecurity.Checked = false;
            }
        }

        /// <summary>
        /// Clearing first lets Bind be called again without adding a second binding to the same
        /// property. OnPropertyChanged pushes each edit to the source immediately, not only when
        /// the control is validated.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// The tests run in order and stop at the first failure. With suppressMessages set to true,
        /// the caller gets only the result and no message box. An empty workgroup path is allowed,
        /// so only a non-empty one must exist.
        /// </summary>
        public bool IsValid(bool suppressMessages)
        {
            if (mAccessFile.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Access file must be selected.", "Missing Access File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            } 
            else if (!File.Exists(mAccessFile.Text))
            {
                if (!suppressMessages)
                {
                    MessageBox.Show(String.Format("Access file {0} does not exist.", mAccessFile.Text), "Invalid Access File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            else if (mWorkGroupFile.Text.Trim().Length > 0 && !File.Exists(mWorkGroupFile.Text))
            {
                if (!suppressMessages)
                {
                    MessageBox.Show(String.Format("Workgroup file {0} does not exist.", mWorkGroupFile.Text), "Invalid Workgroup File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// The path boxes widen and the buttons shift by the same amount. For example, if the page
        /// grows from a width of 424 to 524, the increment is 100, the access box goes from 334 to
        /// 434 and the buttons move from 354 to 454.
        /// </summary>
        private void AccessSourcePage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                int widthIncrement = Width - mOriginalWidth;
                mAccessFile.Width = mOriginalAccessFileWidth + widthIncrement;
                mWorkGroupFile.Width = mOriginalWorkGroupFileWidth + widthIncrement;
                mAccessSelectButton.Left = mOriginalSelectLeft + widthIncrement;
                mWorkgroupSelectButton.Left = mOriginalSelectLeft + widthIncrement;
            }
        }

        /// <summary>
        /// Starts keyboard input in the database path box.
        /// </summary>
        private void AccessSourcePage_Load(object sender, EventArgs e)
        {
           mAccessFile.Focus();
        }

        /// <summary>
        /// If the dialog is cancelled, the path is left as it was. Setting Text raises TextChanged
        /// and updates the bound AccessFile.
        /// </summary>
        private void mAccessSelectButton_Click(object sender, EventArgs e)
        {
            DialogResult result = mOpenAccessFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                mAccessFile.Text = mOpenAccessFileDialog.FileName;
            }
        }

        private void mWorkgroupSelectButton_Click(object sender, EventArgs e)
        {
            DialogResult result = mOpenWorkgroupFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                mWorkGroupFile.Text = mOpenWorkgroupFileDialog.FileName;
            }
        }

        /// <summary>
        /// Workgroup controls follow this check box. Turning it on forces password security off,
        /// and password security stays disabled while this box is checked.
        /// </summary>
        private void mAccessSecurity_CheckedChanged(object sender, EventArgs e)
        {
            mWorkGroupFile.Enabled = mAccessSecurity.Checked;
            mUserName.Enabled = mAccessSecurity.Checked;
            mPassword.Enabled = mAccessSecurity.Checked;
            mWorkgroupSelectButton.Enabled = mAccessSecurity.Checked;
            mUserNameLabel.Enabled = mAccessSecurity.Checked;
            mPasswordLabel.Enabled = mAccessSecurity.Checked;
            mWorkGroupFileLabel.Enabled = mAccessSecurity.Checked;
            if (!mAccessSecurity.Checked)
            {
                // Because the boxes are bound, clearing them also clears WorkGroupFile, UserName
                // and Password on the source.
                mWorkGroupFile.Text = null;
                mUserName.Text = null;
                mPassword.Text = null;
            } 
            else 
            {
                mPasswordSecurity.Checked = false;
                mWorkGroupFile.Focus();
            }
            mPasswordSecurity.Enabled = !mAccessSecurity.Checked;
        }

        /// <summary>
        /// The match ignores case, so "Data.ACCDB" also turns workgroup security off and disables
        /// it. Any other name re-enables it unless password security is checked.
        /// </summary>
        private void mAccessFile_TextChanged(object sender, EventArgs e)
        {
            if (mAccessFile.Text.EndsWith(".accdb", StringComparison.OrdinalIgnoreCase))
            {
                mAccessSecurity.Checked = false;
                mAccessSecurity.Enabled = false;
            }
            else
            {
                mAccessSecurity.Enabled = !mPasswordSecurity.Checked;
            }
            // Raises the page's own TextChanged so that code listening to the page sees path
            // edits.
            OnTextChanged(new EventArgs());
        }

        private void mWorkGroupFile_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(new EventArgs());
        }

        /// <summary>
        /// Captures the designer-time sizes on the first layout only, which gives Resize a fixed
        /// baseline.
        /// </summary>
        private void AccessSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalAccessFileWidth = mAccessFile.Width;
                mOriginalWorkGroupFileWidth = mWorkGroupFile.Width;
                mOriginalSelectLeft = mAccessSelectButton.Left;
            }

        }

        /// <summary>
        /// Mirrors the workgroup handler. Password security also unchecks and disables
        /// extended-object documentation.
        /// </summary>
        private void mPasswordSecurity_CheckedChanged(object sender, EventArgs e)
        {
            mDatabasePassword.Enabled = mPasswordSecurity.Checked;
            mDatabasePasswordLabel.Enabled = mPasswordSecurity.Checked;
            if (!mPasswordSecurity.Checked)
            {
                mDatabasePassword.Text = null;
            }
            else
            {
                mAccessSecurity.Checked = false;
                mDatabasePassword.Focus();
            }
            // Applies the same rule as mAccessFile_TextChanged, so the enabled state is the same
            // whichever control changed last.
            mAccessSecurity.Enabled = !mPasswordSecurity.Checked && !mAccessFile.Text.EndsWith(".accdb", StringComparison.OrdinalIgnoreCase);       
            mDocumentExtendedObjects.Enabled = !mPasswordSecurity.Checked;
            if (mPasswordSecurity.Checked)
            {
                mDocumentExtendedObjects.Checked = false;
            }
        }

        /// <summary>
        /// Trimming on leave means File.Exists in IsValid tests the same text that the emptiness
        /// check trims.
        /// </summary>
        private void mAccessFile_Leave(object sender, EventArgs e)
        {
            mAccessFile.Text = mAccessFile.Text.Trim();
        }

        private void mWorkGroupFile_Leave(object sender, EventArgs e)
        {
            mWorkGroupFile.Text = mWorkGroupFile.Text.Trim();
        }

        private void mDocumentExtendedObjects_CheckedChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The workgroup, credential and database-password controls start disabled and become
        /// enabled only through the check-box handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.mAccessFileLabel = new System.Windows.Forms.Label();
            this.mUserNameLabel = new System.Windows.Forms.Label();
            this.mPasswordLabel = new System.Windows.Forms.Label();
            this.mAccessFile = new System.Windows.Forms.TextBox();
            this.mUserName = new System.Windows.Forms.TextBox();
            this.mPassword = new System.Windows.Forms.TextBox();
            this.mAccessSelectButton = new System.Windows.Forms.Button();
            this.mOpenAccessFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mWorkGroupFileLabel = new System.Windows.Forms.Label();
            this.mWorkGroupFile = new System.Windows.Forms.TextBox();
            this.mWorkgroupSelectButton = new System.Windows.Forms.Button();
            this.mOpenWorkgroupFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mDatabasePassword = new System.Windows.Forms.TextBox();
            this.mDatabasePasswordLabel = new System.Windows.Forms.Label();
            this.mPasswordSecurity = new System.Windows.Forms.CheckBox();
            this.mAccessSecurity = new System.Windows.Forms.CheckBox();
            this.mMapQueriesToViewsAndProcedures = new System.Windows.Forms.CheckBox();
            this.mDocumentExtendedObjects = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mAccessFileLabel
            // 
            this.mAccessFileLabel.AutoSize = true;
            this.mAccessFileLabel.Location = new System.Drawing.Point(12, 13);
            this.mAccessFileLabel.Name = "mAccessFileLabel";
            this.mAccessFileLabel.Size = new System.Drawing.Size(64, 13);
            this.mAccessFileLabel.TabIndex = 0;
            this.mAccessFileLabel.Text = "Access File:";
            // 
            // mUserNameLabel
            // 
            this.mUserNameLabel.AutoSize = true;
            this.mUserNameLabel.Enabled = false;
            this.mUserNameLabel.Location = new System.Drawing.Point(33, 116);
            this.mUserNameLabel.Name = "mUserNameLabel";
            this.mUserNameLabel.Size = new System.Drawing.Size(63, 13);
            this.mUserNameLabel.TabIndex = 0;
            this.mUserNameLabel.Text = "User Name:";
            // 
            // mPasswordLabel
            // 
            this.mPasswordLabel.AutoSize = true;
            this.mPasswordLabel.Enabled = false;
            this.mPasswordLabel.Location = new System.Drawing.Point(34, 142);
            this.mPasswordLabel.Name = "mPasswordLabel";
            this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.mPasswordLabel.TabIndex = 0;
            this.mPasswordLabel.Text = "Password:";
            // 
            // mAccessFile
            // 
            this.mAccessFile.Location = new System.Drawing.Point(15, 29);
            this.mAccessFile.Name = "mAccessFile";
            this.mAccessFile.Size = new System.Drawing.Size(334, 20);
            this.mAccessFile.TabIndex = 0;
            this.mAccessFile.TextChanged += new System.EventHandler(this.mAccessFile_TextChanged);
            this.mAccessFile.Leave += new System.EventHandler(this.mAccessFile_Leave);
            // 
            // mUserName
            // 
            this.mUserName.Enabled = false;
            this.mUserName.Location = new System.Drawing.Point(122, 113);
            this.mUserName.Name = "mUserName";
            this.mUserName.Size = new System.Drawing.Size(178, 20);
            this.mUserName.TabIndex = 6;
            // 
            // mPassword
            // 
            this.mPassword.Enabled = false;
            this.mPassword.Location = new System.Drawing.Point(122, 139);
            this.mPassword.Name = "mPassword";
            this.mPassword.PasswordChar = '*';
            this.mPassword.Size = new System.Drawing.Size(179, 20);
            this.mPassword.TabIndex = 7;
            // 
            // mAccessSelectButton
            // 
            this.mAccessSelectButton.Location = new System.Drawing.Point(354, 26);
            this.mAccessSelectButton.Name = "mAccessSelectButton";
            this.mAccessSelectButton.Size = new System.Drawing.Size(61, 24);
            this.mAccessSelectButton.TabIndex = 1;
            this.mAccessSelectButton.Text = "Select...";
            this.mAccessSelectButton.UseVisualStyleBackColor = true;
            this.mAccessSelectButton.Click += new System.EventHandler(this.mAccessSelectButton_Click);
            // 
            // mOpenAccessFileDialog
            // 
            this.mOpenAccessFileDialog.DereferenceLinks = false;
            this.mOpenAccessFileDialog.Filter = "Access database files (*.mdb;*.accdb)|*.mdb;*.accdb|All files (*.*)|*.*";
            this.mOpenAccessFileDialog.Title = "Open an Access Database File";
            // 
            // mWorkGroupFileLabel
            // 
            this.mWorkGroupFileLabel.AutoSize = true;
            this.mWorkGroupFileLabel.Enabled = false;
            this.mWorkGroupFileLabel.Location = new System.Drawing.Point(34, 90);
            this.mWorkGroupFileLabel.Name = "mWorkGroupFileLabel";
            this.mWorkGroupFileLabel.Size = new System.Drawing.Size(82, 13);
            this.mWorkGroupFileLabel.TabIndex = 0;
            this.mWorkGroupFileLabel.Text = "Workgroup File:";
            // 
            // mWorkGroupFile
            // 
            this.mWorkGroupFile.Enabled = false;
            this.mWorkGroupFile.Location = new System.Drawing.Point(122, 87);
            this.mWorkGroupFile.Name = "mWorkGroupFile";
            this.mWorkGroupFile.Size = new System.Drawing.Size(227, 20);
            this.mWorkGroupFile.TabIndex = 4;
            this.mWorkGroupFile.TextChanged += new System.EventHandler(this.mWorkGroupFile_TextChanged);
            this.mWorkGroupFile.Leave += new System.EventHandler(this.mWorkGroupFile_Leave);
            // 
            // mWorkgroupSelectButton
            // 
            this.mWorkgroupSelectButton.Enabled = false;
            this.mWorkgroupSelectButton.Location = new System.Drawing.Point(355, 84);
            this.mWorkgroupSelectButton.Name = "mWorkgroupSelectButton";
            this.mWorkgroupSelectButton.Size = new System.Drawing.Size(61, 24);
            this.mWorkgroupSelectButton.TabIndex = 5;
            this.mWorkgroupSelectButton.Text = "Select...";
            this.mWorkgroupSelectButton.UseVisualStyleBackColor = true;
            this.mWorkgroupSelectButton.Click += new System.EventHandler(this.mWorkgroupSelectButton_Click);
            // 
            // mOpenWorkgroupFileDialog
            // 
            this.mOpenWorkgroupFileDialog.DereferenceLinks = false;
            this.mOpenWorkgroupFileDialog.Filter = "Access workgroup files (*.mdw)|*.mdw|All files (*.*)|*.*";
            this.mOpenWorkgroupFileDialog.Title = "Open an Access Workgroup File";
            // 
            // mDatabasePassword
            // 
            this.mDatabasePassword.Enabled = false;
            this.mDatabasePassword.Location = new System.Drawing.Point(122, 197);
            this.mDatabasePassword.Name = "mDatabasePassword";
            this.mDatabasePassword.PasswordChar = '*';
            this.mDatabasePassword.Size = new System.Drawing.Size(179, 20);
            this.mDatabasePassword.TabIndex = 8;
            // 
            // mDatabasePasswordLabel
            // 
            this.mDatabasePasswordLabel.AutoSize = true;
            this.mDatabasePasswordLabel.Enabled = false;
            this.mDatabasePasswordLabel.Location = new System.Drawing.Point(34, 200);
            this.mDatabasePasswordLabel.Name = "mDatabasePasswordLabel";
            this.mDatabasePasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.mDatabasePasswordLabel.TabIndex = 10;
            this.mDatabasePasswordLabel.Text = "Password:";
            // 
            // mPasswordSecurity
            // 
            this.mPasswordSecurity.AutoSize = true;
            this.mPasswordSecurity.Location = new System.Drawing.Point(15, 174);
            this.mPasswordSecurity.Name = "mPasswordSecurity";
            this.mPasswordSecurity.Size = new System.Drawing.Size(201, 17);
            this.mPasswordSecurity.TabIndex = 3;
            this.mPasswordSecurity.Text = "Connect using a Database Password";
            this.mPasswordSecurity.UseVisualStyleBackColor = true;
            this.mPasswordSecurity.CheckedChanged += new System.EventHandler(this.mPasswordSecurity_CheckedChanged);
            // 
            // mAccessSecurity
            // 
            this.mAccessSecurity.AutoSize = true;
            this.mAccessSecurity.Location = new System.Drawing.Point(15, 64);
            this.mAccessSecurity.Name = "mAccessSecurity";
            this.mAccessSecurity.Size = new System.Drawing.Size(191, 17);
            this.mAccessSecurity.TabIndex = 2;
            this.mAccessSecurity.Text = "Connect using Workgroup Security";
            this.mAccessSecurity.UseVisualStyleBackColor = true;
            this.mAccessSecurity.CheckedChanged += new System.EventHandler(this.mAccessSecurity_CheckedChanged);
            // 
            // mMapQueriesToViewsAndProcedures
            // 
            this.mMapQueriesToViewsAndProcedures.AutoSize = true;
            this.mMapQueriesToViewsAndProcedures.Location = new System.Drawing.Point(15, 256);
            this.mMapQueriesToViewsAndProcedures.Name = "mMapQueriesToViewsAndProcedures";
            this.mMapQueriesToViewsAndProcedures.Size = new System.Drawing.Size(389, 17);
            this.mMapQueriesToViewsAndProcedures.TabIndex = 12;
            this.mMapQueriesToViewsAndProcedures.Text = "Map parameterless queries to views and parameterized queries to procedures";
            this.mMapQueriesToViewsAndProcedures.UseVisualStyleBackColor = true;
            // 
            // mDocumentExtendedObjects
            // 
            this.mDocumentExtendedObjects.AutoSize = true;
            this.mDocumentExtendedObjects.Location = new System.Drawing.Point(15, 233);
            this.mDocumentExtendedObjects.Name = "mDocumentExtendedObjects";
            this.mDocumentExtendedObjects.Size = new System.Drawing.Size(390, 17);
            this.mDocumentExtendedObjects.TabIndex = 13;
            this.mDocumentExtendedObjects.Text = "Document forms, reports, macros and modules (requires Access 2007 or later)";
            this.mDocumentExtendedObjects.UseVisualStyleBackColor = true;
            this.mDocumentExtendedObjects.CheckedChanged += new System.EventHandler(this.mDocumentExtendedObjects_CheckedChanged);
            // 
            // AccessSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mDocumentExtendedObjects);
            this.Controls.Add(this.mMapQueriesToViewsAndProcedures);
            this.Controls.Add(this.mAccessSecurity);
            this.Controls.Add(this.mPasswordSecurity);
            this.Controls.Add(this.mDatabasePassword);
            this.Controls.Add(this.mDatabasePasswordLabel);
            this.Controls.Add(this.mWorkgroupSelectButton);
            this.Controls.Add(this.mWorkGroupFileLabel);
            this.Controls.Add(this.mPassword);
            this.Controls.Add(this.mWorkGroupFile);
            this.Controls.Add(this.mAccessFileLabel);
            this.Controls.Add(this.mAccessFile);
            this.Controls.Add(this.mPasswordLabel);
            this.Controls.Add(this.mAccessSelectButton);
            this.Controls.Add(this.mUserName);
            this.Controls.Add(this.mUserNameLabel);
            this.Name = "AccessSourcePage";
            this.Size = new System.Drawing.Size(424, 301);
            this.Load += new System.EventHandler(this.AccessSourcePage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.AccessSourcePage_Layout);
            this.Resize += new System.EventHandler(this.AccessSourcePage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
