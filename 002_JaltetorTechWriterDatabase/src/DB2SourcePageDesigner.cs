/*
 * Declares the DB2 page's controls and places each label above its text box for host, port,
 * database, schema, user name and password, with the password masked by '*'. It also wires the
 * Load, Layout and Resize events to the page's handlers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Database
{
	partial class DB2SourcePage
	{
		private IContainer components = null;
		private System.Windows.Forms.TextBox mHostName;
		private System.Windows.Forms.TextBox mPassword;
		private System.Windows.Forms.TextBox mUserName;
		private System.Windows.Forms.Label mHostnameLabel;
		private System.Windows.Forms.Label mUserNameLabel;
		private System.Windows.Forms.Label mDatabaseLabel;
		private System.Windows.Forms.Label mPasswordLabel;
		private System.Windows.Forms.Label mPortLabel;
        private System.Windows.Forms.TextBox mPort;
		private System.Windows.Forms.ComboBox mSchemaList;
		private System.Windows.Forms.TextBox mDatabaseName;
		private System.Windows.Forms.TextBox mSchema;
		private System.Windows.Forms.Label mSchemaLabel;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the component container is disposed when disposing is true; the base call runs
			// in both cases and disposes the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mHostName = new System.Windows.Forms.TextBox();
			this.mPassword = new System.Windows.Forms.TextBox();
			this.mUserName = new System.Windows.Forms.TextBox();
			this.mHostnameLabel = new System.Windows.Forms.Label();
			this.mUserNameLabel = new System.Windows.Forms.Label();
			this.mDatabaseLabel = new System.Windows.Forms.Label();
			this.mPasswordLabel = new System.Windows.Forms.Label();
			this.mPortLabel = new System.Windows.Forms.Label();
			this.mPort = new System.Windows.Forms.TextBox();
			this.mSchemaList = new System.Windows.Forms.ComboBox();
			this.mDatabaseName = new System.Windows.Forms.TextBox();
			this.mSchema = new System.Windows.Forms.TextBox();
			this.mSchemaLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mHostName
			// 
			this.mHostName.Location = new System.Drawing.Point(15, 29);
			this.mHostName.Name = "mHostName";
			this.mHostName.Size = new System.Drawing.Size(290, 20);
			this.mHostName.TabIndex = 2;
			// 
			// mPassword
			// 
			this.mPassword.Location = new System.Drawing.Point(15, 232);
			this.mPassword.Name = "mPassword";
			this.mPassword.PasswordChar = '*';
			this.mPassword.Size = new System.Drawing.Size(195, 20);
			this.mPassword.TabIndex = 12;
			// 
			// mUserName
			// 
			this.mUserName.Location = new System.Drawing.Point(15, 182);
			this.mUserName.Name = "mUserName";
			this.mUserName.Size = new System.Drawing.Size(195, 20);
			this.mUserName.TabIndex = 10;
			// 
			// mHostnameLabel
			// 
			this.mHostnameLabel.AutoSize = true;
			this.mHostnameLabel.Location = new System.Drawing.Point(12, 13);
			this.mHostnameLabel.Name = "mHostnameLabel";
			this.mHostnameLabel.Size = new System.Drawing.Size(55, 13);
			this.mHostnameLabel.TabIndex = 1;
			this.mHostnameLabel.Text = "Hostname";
			// 
			// mUserNameLabel
			// 
			this.mUserNameLabel.AutoSize = true;
			this.mUserNameLabel.Location = new System.Drawing.Point(12, 166);
			this.mUserNameLabel.Name = "mUserNameLabel";
			this.mUserNameLabel.Size = new System.Drawing.Size(60, 13);
			this.mUserNameLabel.TabIndex = 9;
			this.mUserNameLabel.Text = "User Name";
			// 
			// mDatabaseLabel
			// 
			this.mDatabaseLabel.AutoSize = true;
			this.mDatabaseLabel.Location = new System.Drawing.Point(12, 62);
			this.mDatabaseLabel.Name = "mDatabaseLabel";
			this.mDatabaseLabel.Size = new System.Drawing.Size(53, 13);
			this.mDatabaseLabel.TabIndex = 5;
			this.mDatabaseLabel.Text = "Database";
			// 
			// mPasswordLabel
			// 
			this.mPasswordLabel.AutoSize = true;
			this.mPasswordLabel.Location = new System.Drawing.Point(12, 216);
			this.mPasswordLabel.Name = "mPasswordLabel";
			this.mPasswordLabel.Size = new System.Drawing.Size(53, 13);
			this.mPasswordLabel.TabIndex = 11;
			this.mPasswordLabel.Text = "Password";
			// 
			// mPortLabel
			// 
			this.mPortLabel.AutoSize = true;
			this.mPortLabel.Location = new System.Drawing.Point(308, 13);
			this.mPortLabel.Name = "mPortLabel";
			this.mPortLabel.Size = new System.Drawing.Size(26, 13);
			this.mPortLabel.TabIndex = 3;
			this.mPortLabel.Text = "Port";
			// 
			// mPort
			// 
			this.mPort.Location = new System.Drawing.Point(311, 29);
			this.mPort.Name = "mPort";
			this.mPort.Size = new System.Drawing.Size(62, 20);
			this.mPort.TabIndex = 4;
			// 
			// mSchemaList
			// 
			this.mSchemaList.FormattingEnabled = true;
			this.mSchemaList.Location = new System.Drawing.Point(15, 79);
			this.mSchemaList.Name = "mSchemaList";
			this.mSchemaList.Size = new System.Drawing.Size(358, 21);
			this.mSchemaList.TabIndex = 31;
			// 
			// mDatabaseName
			// 
			this.mDatabaseName.Location = new System.Drawing.Point(15, 79);
			this.mDatabaseName.Name = "mDatabaseName";
			this.mDatabaseName.Size = new System.Drawing.Size(358, 20);
			this.mDatabaseName.TabIndex = 6;
			// 
			// mSchema
			// 
			this.mSchema.Location = new System.Drawing.Point(15, 126);
			this.mSchema.Name = "mSchema";
			this.mSchema.Size = new System.Drawing.Size(364, 20);
			this.mSchema.TabIndex = 8;
			// 
			// mSchemaLabel
			// 
			this.mSchemaLabel.AutoSize = true;
			this.mSchemaLabel.Location = new System.Drawing.Point(12, 110);
			this.mSchemaLabel.Name = "mSchemaLabel";
			this.mSchemaLabel.Size = new System.Drawing.Size(49, 13);
			this.mSchemaLabel.TabIndex = 7;
			this.mSchemaLabel.Text = "Schema:";
			// 
			// DB2SourcePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mSchema);
			this.Controls.Add(this.mSchemaLabel);
			this.Controls.Add(this.mDatabaseName);
			this.Controls.Add(this.mSchemaList);
			this.Controls.Add(this.mHostName);
			this.Controls.Add(this.mPort);
			this.Controls.Add(this.mPortLabel);
			this.Controls.Add(this.mPassword);
			this.Controls.Add(this.mUserName);
			this.Controls.Add(this.mHostnameLabel);
			this.Controls.Add(this.mUserNameLabel);
			this.Controls.Add(this.mDatabaseLabel);
			this.Controls.Add(this.mPasswordLabel);
			this.Name = "DB2SourcePage";
			this.Size = new System.Drawing.Size(384, 268);
			this.Load += new System.EventHandler(this.DB2SourcePage_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.DB2SourcePage_Layout);
			this.Resize += new System.EventHandler(this.DB2SourcePage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
