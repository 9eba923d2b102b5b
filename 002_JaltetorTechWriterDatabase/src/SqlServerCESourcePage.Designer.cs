using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Jaltetor.TechWriter.Database
{
	partial class SqlServerCESourcePage
	{
		private IContainer components;
		private Label mAccessFileLabel;
		private Button mSqlServerCESelectButton;
		private TextBox mSqlServerCEFile;
		private OpenFileDialog mOpenSqlServerCEFileDialog;
		private Label mSqlServerCeFileLabel;
		private CheckBox mPasswordSecurity;
		private TextBox mPassword;
		private Label mDatabasePasswordLabel;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.mAccessFileLabel = new System.Windows.Forms.Label();
			this.mSqlServerCESelectButton = new System.Windows.Forms.Button();
			this.mSqlServerCEFile = new System.Windows.Forms.TextBox();
			this.mOpenSqlServerCEFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mSqlServerCeFileLabel = new System.Windows.Forms.Label();
			this.mPasswordSecurity = new System.Windows.Forms.CheckBox();
			this.mPassword = new System.Windows.Forms.TextBox();
			this.mDatabasePasswordLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// mAccessFileLabel
			//
			this.mAccessFileLabel.AutoSize = true;
			this.mAccessFileLabel.Location = new System.Drawing.Point(-126, 57);
			this.mAccessFileLabel.Name = "mAccessFileLabel";
			this.mAccessFileLabel.Size = new System.Drawing.Size(64, 13);
			this.mAccessFileLabel.TabIndex = 3;
			this.mAccessFileLabel.Text = "Access File:";
			//
			// mSqlServerCESelectButton
			//
			this.mSqlServerCESelectButton.Location = new System.Drawing.Point(354, 26);
			this.mSqlServerCESelectButton.Name = "mSqlServerCESelectButton";
			this.mSqlServerCESelectButton.Size = new System.Drawing.Size(61, 24);
			this.mSqlServerCESelectButton.TabIndex = 2;
			this.mSqlServerCESelectButton.Text = "Select...";
			this.mSqlServerCESelectButton.UseVisualStyleBackColor = true;
			this.mSqlServerCESelectButton.Click += new System.EventHandler(this.mSqlServerCESelectButton_Click);
			//
			// mSqlServerCEFile
			//
			this.mSqlServerCEFile.Location = new System.Drawing.Point(15, 29);
			this.mSqlServerCEFile.Name = "mSqlServerCEFile";
			this.mSqlServerCEFile.Size = new System.Drawing.Size(334, 20);
			this.mSqlServerCEFile.TabIndex = 1;
			//
			// mOpenSqlServerCEFileDialog
			//
			this.mOpenSqlServerCEFileDialog.DereferenceLinks = false;
			this.mOpenSqlServerCEFileDialog.FileName = "openSqlServerDialog";
			this.mOpenSqlServerCEFileDialog.Filter = "SQL Server Compact database files(*.sdf)|*.sdf|All files (*.*)|*.*";
			this.mOpenSqlServerCEFileDialog.Title = "Open a SQL Server Compact Database File";
			//
			// mSqlServerCeFileLabel
			//
			this.mSqlServerCeFileLabel.AutoSize = true;
			this.mSqlServerCeFileLabel.Location = new System.Drawing.Point(12, 13);
			this.mSqlServerCeFileLabel.Name = "mSqlServerCeFileLabel";
			this.mSqlServerCeFileLabel.Size = new System.Drawing.Size(181, 13);
			this.mSqlServerCeFileLabel.TabIndex = 0;
			this.mSqlServerCeFileLabel.Text = "SQL Server Compact Database File: ";
			//
			// mPasswordSecurity
			//
			this.mPasswordSecurity.AutoSize = true;
			this.mPasswordSecurity.Location = new System.Drawing.Point(15, 66);
			this.mPasswordSecurity.Name = "mPasswordSecurity";
			this.mPasswordSecurity.Size = new System.Drawing.Size(201, 17);
			this.mPasswordSecurity.TabIndex = 3;
			this.mPasswordSecurity.Text = "Connect using a Database Password";
			this.mPasswordSecurity.UseVisualStyleBackColor = true;
			this.mPasswordSecurity.CheckedChanged += new System.EventHandler(this.mPasswordSecurity_CheckedChanged);
			//
			// mPassword
			//
			this.mPassword.Enabled = false;
			this.mPassword.Location = new System.Drawing.Point(122, 89);
			this.mPassword.Name = "mPassword";
			this.mPassword.PasswordChar = '*';
			this.mPassword.Size = new System.Drawing.Size(179, 20);
			this.mPassword.TabIndex = 5;
			//
			// mDatabasePasswordLabel
			//
			this.mDatabasePasswordLabel.AutoSize = true;
			this.mDatabasePasswordLabel.Enabled = false;
			this.mDatabasePasswordLabel.Location = new System.Drawing.Point(34, 92);
			this.mDatabasePasswordLabel.Name = "mDatabasePasswordLabel";
			this.mDatabasePasswordLabel.Size = new System.Drawing.Size(56, 13);
			this.mDatabasePasswordLabel.TabIndex = 4;
			this.mDatabasePasswordLabel.Text = "Password:";
			//
			// SqlServerCESourcePage
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mPasswordSecurity);
			this.Controls.Add(this.mPassword);
			this.Controls.Add(this.mDatabasePasswordLabel);
			this.Controls.Add(this.mSqlServerCeFileLabel);
			this.Controls.Add(this.mSqlServerCEFile);
			this.Controls.Add(this.mAccessFileLabel);
			this.Controls.Add(this.mSqlServerCESelectButton);
			this.Name = "SqlServerCESourcePage";
			this.Size = new System.Drawing.Size(424, 130);
			this.Load += new System.EventHandler(this.SqlServerCeSourcePage_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SqlServerCeSourcePage_Layout);
			this.Resize += new System.EventHandler(this.SqlServerCeSourcePage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
