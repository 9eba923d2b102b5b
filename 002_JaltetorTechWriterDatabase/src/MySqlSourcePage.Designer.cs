using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Jaltetor.TechWriter.Database
{
	public partial class MySqlSourcePage
	{
		private IContainer components;
		private TextBox mHostName;
		private TextBox mPassword;
		private TextBox mUserName;
		private Label mHostnameLabel;
		private Label mUserNameLabel;
		private Label mSchemaLabel;
		private Label mPasswordLabel;
		private Label mPortLabel;
		private TextBox mPort;
		private ComboBox mSchemaList;
		private TextBox mSchemaName;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.mHostName = new System.Windows.Forms.TextBox();
			this.mPassword = new System.Windows.Forms.TextBox();
			this.mUserName = new System.Windows.Forms.TextBox();
			this.mHostnameLabel = new System.Windows.Forms.Label();
			this.mUserNameLabel = new System.Windows.Forms.Label();
			this.mSchemaLabel = new System.Windows.Forms.Label();
			this.mPasswordLabel = new System.Windows.Forms.Label();
			this.mPortLabel = new System.Windows.Forms.Label();
			this.mPort = new System.Windows.Forms.TextBox();
			this.mSchemaList = new System.Windows.Forms.ComboBox();
			this.mSchemaName = new System.Windows.Forms.TextBox();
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
			this.mPassword.Location = new System.Drawing.Point(15, 176);
			this.mPassword.Name = "mPassword";
			this.mPassword.PasswordChar = '*';
			this.mPassword.Size = new System.Drawing.Size(195, 20);
			this.mPassword.TabIndex = 11;
			//
			// mUserName
			//
			this.mUserName.Location = new System.Drawing.Point(15, 127);
			this.mUserName.Name = "mUserName";
			this.mUserName.Size = new System.Drawing.Size(195, 20);
			this.mUserName.TabIndex = 9;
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
			this.mUserNameLabel.Location = new System.Drawing.Point(12, 111);
			this.mUserNameLabel.Name = "mUserNameLabel";
			this.mUserNameLabel.Size = new System.Drawing.Size(60, 13);
			this.mUserNameLabel.TabIndex = 8;
			this.mUserNameLabel.Text = "User Name";
			//
			// mSchemaLabel
			//
			this.mSchemaLabel.AutoSize = true;
			this.mSchemaLabel.Location = new System.Drawing.Point(12, 62);
			this.mSchemaLabel.Name = "mSchemaLabel";
			this.mSchemaLabel.Size = new System.Drawing.Size(46, 13);
			this.mSchemaLabel.TabIndex = 5;
			this.mSchemaLabel.Text = "Schema";
			//
			// mPasswordLabel
			//
			this.mPasswordLabel.AutoSize = true;
			this.mPasswordLabel.Location = new System.Drawing.Point(12, 160);
			this.mPasswordLabel.Name = "mPasswordLabel";
			this.mPasswordLabel.Size = new System.Drawing.Size(53, 13);
			this.mPasswordLabel.TabIndex = 10;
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
			// mSchemaName
			//
			this.mSchemaName.Location = new System.Drawing.Point(15, 79);
			this.mSchemaName.Name = "mSchemaName";
			this.mSchemaName.Size = new System.Drawing.Size(358, 20);
			this.mSchemaName.TabIndex = 6;
			//
			// MySqlSourcePage
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mSchemaName);
			this.Controls.Add(this.mSchemaList);
			this.Controls.Add(this.mHostName);
			this.Controls.Add(this.mPort);
			this.Controls.Add(this.mPortLabel);
			this.Controls.Add(this.mPassword);
			this.Controls.Add(this.mUserName);
			this.Controls.Add(this.mHostnameLabel);
			this.Controls.Add(this.mUserNameLabel);
			this.Controls.Add(this.mSchemaLabel);
			this.Controls.Add(this.mPasswordLabel);
			this.Name = "MySqlSourcePage";
			this.Size = new System.Drawing.Size(384, 211);
			this.Load += new System.EventHandler(this.MySqlSourcePage_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.MySqlSourcePage_Layout);
			this.Resize += new System.EventHandler(this.MySqlSourcePage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
