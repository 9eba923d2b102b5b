namespace Jaltetor.TechWriter.Website
{
	partial class AuthenticationOptionsPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.mLoginPageLabel = new System.Windows.Forms.Label();
			this.mLoginPage = new System.Windows.Forms.TextBox();
			this.mUsernameLabel = new System.Windows.Forms.Label();
			this.mUsername = new System.Windows.Forms.TextBox();
			this.mPasswordLabel = new System.Windows.Forms.Label();
			this.mPassword = new System.Windows.Forms.TextBox();
			this.mUseBasicAuthentication = new System.Windows.Forms.RadioButton();
			this.mUseFormAuthentication = new System.Windows.Forms.RadioButton();
			this.mPasswordElement = new System.Windows.Forms.TextBox();
			this.mUsernameElement = new System.Windows.Forms.TextBox();
			this.mUsernameElementLabel = new System.Windows.Forms.Label();
			this.mPasswordElementLabel = new System.Windows.Forms.Label();
			this.mRequiresAuthentication = new System.Windows.Forms.CheckBox();
			this.mLogoutPageLabel = new System.Windows.Forms.Label();
			this.mLogoutPage = new System.Windows.Forms.TextBox();
			this.mFormAuthenticationPanel = new System.Windows.Forms.Panel();
			this.mAuthenticationPanel = new System.Windows.Forms.Panel();
			this.mFormAuthenticationPanel.SuspendLayout();
			this.mAuthenticationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mLoginPageLabel
			// 
			this.mLoginPageLabel.AutoSize = true;
			this.mLoginPageLabel.Location = new System.Drawing.Point(3, 11);
			this.mLoginPageLabel.Name = "mLoginPageLabel";
			this.mLoginPageLabel.Size = new System.Drawing.Size(89, 13);
			this.mLoginPageLabel.TabIndex = 7;
			this.mLoginPageLabel.Text = "Login Page URL:";
			// 
			// mLoginPage
			// 
			this.mLoginPage.Location = new System.Drawing.Point(6, 27);
			this.mLoginPage.Name = "mLoginPage";
			this.mLoginPage.Size = new System.Drawing.Size(498, 20);
			this.mLoginPage.TabIndex = 2;
			// 
			// mUsernameLabel
			// 
			this.mUsernameLabel.AutoSize = true;
			this.mUsernameLabel.Location = new System.Drawing.Point(3, 109);
			this.mUsernameLabel.Name = "mUsernameLabel";
			this.mUsernameLabel.Size = new System.Drawing.Size(58, 13);
			this.mUsernameLabel.TabIndex = 11;
			this.mUsernameLabel.Text = "Username:";
			// 
			// mUsername
			// 
			this.mUsername.Location = new System.Drawing.Point(6, 125);
			this.mUsername.Name = "mUsername";
			this.mUsername.Size = new System.Drawing.Size(178, 20);
			this.mUsername.TabIndex = 10;
			// 
			// mPasswordLabel
			// 
			this.mPasswordLabel.AutoSize = true;
			this.mPasswordLabel.Location = new System.Drawing.Point(192, 109);
			this.mPasswordLabel.Name = "mPasswordLabel";
			this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
			this.mPasswordLabel.TabIndex = 13;
			this.mPasswordLabel.Text = "Password:";
			// 
			// mPassword
			// 
			this.mPassword.Location = new System.Drawing.Point(195, 125);
			this.mPassword.Name = "mPassword";
			this.mPassword.PasswordChar = '*';
			this.mPassword.Size = new System.Drawing.Size(195, 20);
			this.mPassword.TabIndex = 12;
			// 
			// mUseBasicAuthentication
			// 
			this.mUseBasicAuthentication.AutoSize = true;
			this.mUseBasicAuthentication.Checked = true;
			this.mUseBasicAuthentication.Location = new System.Drawing.Point(5, 161);
			this.mUseBasicAuthentication.Name = "mUseBasicAuthentication";
			this.mUseBasicAuthentication.Size = new System.Drawing.Size(179, 17);
			this.mUseBasicAuthentication.TabIndex = 16;
			this.mUseBasicAuthentication.TabStop = true;
			this.mUseBasicAuthentication.Text = "Login using Basic Authentication";
			this.mUseBasicAuthentication.UseVisualStyleBackColor = true;
			this.mUseBasicAuthentication.CheckedChanged += new System.EventHandler(this.mUseBasicAuthentication_CheckedChanged);
			// 
			// mUseFormAuthentication
			// 
			this.mUseFormAuthentication.AutoSize = true;
			this.mUseFormAuthentication.Location = new System.Drawing.Point(5, 184);
			this.mUseFormAuthentication.Name = "mUseFormAuthentication";
			this.mUseFormAuthentication.Size = new System.Drawing.Size(208, 17);
			this.mUseFormAuthentication.TabIndex = 17;
			this.mUseFormAuthentication.Text = "Login using Form-based Authentication";
			this.mUseFormAuthentication.UseVisualStyleBackColor = true;
			this.mUseFormAuthentication.CheckedChanged += new System.EventHandler(this.mUseFormAuthentication_CheckedChanged);
			// 
			// mPasswordElement
			// 
			this.mPasswordElement.Location = new System.Drawing.Point(194, 33);
			this.mPasswordElement.Name = "mPasswordElement";
			this.mPasswordElement.Size = new System.Drawing.Size(195, 20);
			this.mPasswordElement.TabIndex = 19;
			// 
			// mUsernameElement
			// 
			this.mUsernameElement.Location = new System.Drawing.Point(194, 7);
			this.mUsernameElement.Name = "mUsernameElement";
			this.mUsernameElement.Size = new System.Drawing.Size(195, 20);
			this.mUsernameElement.TabIndex = 18;
			// 
			// mUsernameElementLabel
			// 
			this.mUsernameElementLabel.AutoSize = true;
			this.mUsernameElementLabel.Location = new System.Drawing.Point(20, 10);
			this.mUsernameElementLabel.Name = "mUsernameElementLabel";
			this.mUsernameElementLabel.Size = new System.Drawing.Size(168, 13);
			this.mUsernameElementLabel.TabIndex = 14;
			this.mUsernameElementLabel.Text = "Name of Username Form Element:";
			// 
			// mPasswordElementLabel
			// 
			this.mPasswordElementLabel.AutoSize = true;
			this.mPasswordElementLabel.Location = new System.Drawing.Point(20, 36);
			this.mPasswordElementLabel.Name = "mPasswordElementLabel";
			this.mPasswordElementLabel.Size = new System.Drawing.Size(166, 13);
			this.mPasswordElementLabel.TabIndex = 15;
			this.mPasswordElementLabel.Text = "Name of Password Form Element:";
			// 
			// mRequiresAuthentication
			// 
			this.mRequiresAuthentication.AutoSize = true;
			this.mRequiresAuthentication.Location = new System.Drawing.Point(6, 12);
			this.mRequiresAuthentication.Name = "mRequiresAuthentication";
			this.mRequiresAuthentication.Size = new System.Drawing.Size(276, 17);
			this.mRequiresAuthentication.TabIndex = 1;
			this.mRequiresAuthentication.Text = "All or part of this website requires user authentication.";
			this.mRequiresAuthentication.UseVisualStyleBackColor = true;
			this.mRequiresAuthentication.CheckedChanged += new System.EventHandler(this.mRequiresAuthentication_CheckedChanged);
			// 
			// mLogoutPageLabel
			// 
			this.mLogoutPageLabel.AutoSize = true;
			this.mLogoutPageLabel.Location = new System.Drawing.Point(3, 59);
			this.mLogoutPageLabel.Name = "mLogoutPageLabel";
			this.mLogoutPageLabel.Size = new System.Drawing.Size(96, 13);
			this.mLogoutPageLabel.TabIndex = 22;
			this.mLogoutPageLabel.Text = "Logout Page URL:";
			// 
			// mLogoutPage
			// 
			this.mLogoutPage.Location = new System.Drawing.Point(6, 75);
			this.mLogoutPage.Name = "mLogoutPage";
			this.mLogoutPage.Size = new System.Drawing.Size(498, 20);
			this.mLogoutPage.TabIndex = 3;
			// 
			// mFormAuthenticationPanel
			// 
			this.mFormAuthenticationPanel.Controls.Add(this.mPasswordElementLabel);
			this.mFormAuthenticationPanel.Controls.Add(this.mUsernameElementLabel);
			this.mFormAuthenticationPanel.Controls.Add(this.mUsernameElement);
			this.mFormAuthenticationPanel.Controls.Add(this.mPasswordElement);
			this.mFormAuthenticationPanel.Enabled = false;
			this.mFormAuthenticationPanel.Location = new System.Drawing.Point(1, 203);
			this.mFormAuthenticationPanel.Name = "mFormAuthenticationPanel";
			this.mFormAuthenticationPanel.Size = new System.Drawing.Size(406, 59);
			this.mFormAuthenticationPanel.TabIndex = 23;
			// 
			// mAuthenticationPanel
			// 
			this.mAuthenticationPanel.Controls.Add(this.mLoginPageLabel);
			this.mAuthenticationPanel.Controls.Add(this.mUseFormAuthentication);
			this.mAuthenticationPanel.Controls.Add(this.mLoginPage);
			this.mAuthenticationPanel.Controls.Add(this.mFormAuthenticationPanel);
			this.mAuthenticationPanel.Controls.Add(this.mUsername);
			this.mAuthenticationPanel.Controls.Add(this.mLogoutPageLabel);
			this.mAuthenticationPanel.Controls.Add(this.mUsernameLabel);
			this.mAuthenticationPanel.Controls.Add(this.mLogoutPage);
			this.mAuthenticationPanel.Controls.Add(this.mPassword);
			this.mAuthenticationPanel.Controls.Add(this.mPasswordLabel);
			this.mAuthenticationPanel.Controls.Add(this.mUseBasicAuthentication);
			this.mAuthenticationPanel.Enabled = false;
			this.mAuthenticationPanel.Location = new System.Drawing.Point(1, 32);
			this.mAuthenticationPanel.Name = "mAuthenticationPanel";
			this.mAuthenticationPanel.Size = new System.Drawing.Size(519, 278);
			this.mAuthenticationPanel.TabIndex = 24;
			// 
			// AuthenticationOptionsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mAuthenticationPanel);
			this.Controls.Add(this.mRequiresAuthentication);
			this.Name = "AuthenticationOptionsPage";
			this.Size = new System.Drawing.Size(521, 312);
			this.Load += new System.EventHandler(this.AuthenticationOptionsPage_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.AuthenticationOptionsPage_Layout);
			this.Resize += new System.EventHandler(this.AuthenticationOptionsPage_Resize);
			this.mFormAuthenticationPanel.ResumeLayout(false);
			this.mFormAuthenticationPanel.PerformLayout();
			this.mAuthenticationPanel.ResumeLayout(false);
			this.mAuthenticationPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label mLoginPageLabel;
		private System.Windows.Forms.TextBox mLoginPage;
		private System.Windows.Forms.Label mUsernameLabel;
		private System.Windows.Forms.TextBox mUsername;
		private System.Windows.Forms.Label mPasswordLabel;
		private System.Windows.Forms.TextBox mPassword;
		private System.Windows.Forms.RadioButton mUseBasicAuthentication;
		private System.Windows.Forms.RadioButton mUseFormAuthentication;
		private System.Windows.Forms.TextBox mPasswordElement;
		private System.Windows.Forms.TextBox mUsernameElement;
		private System.Windows.Forms.Label mUsernameElementLabel;
		private System.Windows.Forms.Label mPasswordElementLabel;
		private System.Windows.Forms.CheckBox mRequiresAuthentication;
		private System.Windows.Forms.Label mLogoutPageLabel;
		private System.Windows.Forms.TextBox mLogoutPage;
		private System.Windows.Forms.Panel mFormAuthenticationPanel;
		private System.Windows.Forms.Panel mAuthenticationPanel;
	}
}
