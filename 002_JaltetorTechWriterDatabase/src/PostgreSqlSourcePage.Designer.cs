namespace Jaltetor.TechWriter.Database
{
  partial class PostgreSqlSourcePage
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      this.mHostName = new System.Windows.Forms.TextBox();
      this.mPassword = new System.Windows.Forms.TextBox();
      this.mUserName = new System.Windows.Forms.TextBox();
      this.mHostnameLabel = new System.Windows.Forms.Label();
      this.mUserNameLabel = new System.Windows.Forms.Label();
      this.mDatabaseNameLabel = new System.Windows.Forms.Label();
      this.mPasswordLabel = new System.Windows.Forms.Label();
      this.mPortLabel = new System.Windows.Forms.Label();
      this.mPort = new System.Windows.Forms.TextBox();
      this.mDatabaseName = new System.Windows.Forms.TextBox();
      this.mSchemaName = new System.Windows.Forms.TextBox();
      this.mSchemaNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // mHostName
      // 
      this.mHostName.Location = new System.Drawing.Point(15, 23);
      this.mHostName.Name = "mHostName";
      this.mHostName.Size = new System.Drawing.Size(290, 20);
      this.mHostName.TabIndex = 2;
      // 
      // mPassword
      // 
      this.mPassword.Location = new System.Drawing.Point(15, 183);
      this.mPassword.Name = "mPassword";
      this.mPassword.PasswordChar = '*';
      this.mPassword.Size = new System.Drawing.Size(195, 20);
      this.mPassword.TabIndex = 12;
      // 
      // mUserName
      // 
      this.mUserName.Location = new System.Drawing.Point(15, 144);
      this.mUserName.Name = "mUserName";
      this.mUserName.Size = new System.Drawing.Size(195, 20);
      this.mUserName.TabIndex = 10;
      // 
      // mHostnameLabel
      // 
      this.mHostnameLabel.AutoSize = true;
      this.mHostnameLabel.Location = new System.Drawing.Point(12, 8);
      this.mHostnameLabel.Name = "mHostnameLabel";
      this.mHostnameLabel.Size = new System.Drawing.Size(55, 13);
      this.mHostnameLabel.TabIndex = 1;
      this.mHostnameLabel.Text = "Hostname";
      // 
      // mUserNameLabel
      // 
      this.mUserNameLabel.AutoSize = true;
      this.mUserNameLabel.Location = new System.Drawing.Point(12, 129);
      this.mUserNameLabel.Name = "mUserNameLabel";
      this.mUserNameLabel.Size = new System.Drawing.Size(60, 13);
      this.mUserNameLabel.TabIndex = 9;
      this.mUserNameLabel.Text = "User Name";
      // 
      // mDatabaseNameLabel
      // 
      this.mDatabaseNameLabel.AutoSize = true;
      this.mDatabaseNameLabel.Location = new System.Drawing.Point(12, 48);
      this.mDatabaseNameLabel.Name = "mDatabaseNameLabel";
      this.mDatabaseNameLabel.Size = new System.Drawing.Size(84, 13);
      this.mDatabaseNameLabel.TabIndex = 5;
      this.mDatabaseNameLabel.Text = "Database Name";
      // 
      // mPasswordLabel
      // 
      this.mPasswordLabel.AutoSize = true;
      this.mPasswordLabel.Location = new System.Drawing.Point(12, 168);
      this.mPasswordLabel.Name = "mPasswordLabel";
      this.mPasswordLabel.Size = new System.Drawing.Size(53, 13);
      this.mPasswordLabel.TabIndex = 11;
      this.mPasswordLabel.Text = "Password";
      // 
      // mPortLabel
      // 
      this.mPortLabel.AutoSize = true;
      this.mPortLabel.Location = new System.Drawing.Point(308, 8);
      this.mPortLabel.Name = "mPortLabel";
      this.mPortLabel.Size = new System.Drawing.Size(26, 13);
      this.mPortLabel.TabIndex = 3;
      this.mPortLabel.Text = "Port";
      // 
      // mPort
      // 
      this.mPort.Location = new System.Drawing.Point(311, 23);
      this.mPort.Name = "mPort";
      this.mPort.Size = new System.Drawing.Size(62, 20);
      this.mPort.TabIndex = 4;
      // 
      // mDatabaseName
      // 
      this.mDatabaseName.Location = new System.Drawing.Point(15, 63);
      this.mDatabaseName.Name = "mDatabaseName";
      this.mDatabaseName.Size = new System.Drawing.Size(290, 20);
      this.mDatabaseName.TabIndex = 6;
      // 
      // mSchemaName
      // 
      this.mSchemaName.Location = new System.Drawing.Point(15, 104);
      this.mSchemaName.Name = "mSchemaName";
      this.mSchemaName.Size = new System.Drawing.Size(290, 20);
      this.mSchemaName.TabIndex = 8;
      // 
      // mSchemaNameLabel
      // 
      this.mSchemaNameLabel.AutoSize = true;
      this.mSchemaNameLabel.Location = new System.Drawing.Point(12, 88);
      this.mSchemaNameLabel.Name = "mSchemaNameLabel";
      this.mSchemaNameLabel.Size = new System.Drawing.Size(46, 13);
      this.mSchemaNameLabel.TabIndex = 7;
      this.mSchemaNameLabel.Text = "Schema";
      // 
      // PostgreSqlSourcePage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mSchemaNameLabel);
      this.Controls.Add(this.mSchemaName);
      this.Controls.Add(this.mDatabaseName);
      this.Controls.Add(this.mHostName);
      this.Controls.Add(this.mPort);
      this.Controls.Add(this.mPortLabel);
      this.Controls.Add(this.mPassword);
      this.Controls.Add(this.mUserName);
      this.Controls.Add(this.mHostnameLabel);
      this.Controls.Add(this.mUserNameLabel);
      this.Controls.Add(this.mDatabaseNameLabel);
      this.Controls.Add(this.mPasswordLabel);
      this.Name = "PostgreSqlSourcePage";
      this.Size = new System.Drawing.Size(384, 211);
      this.Load += new System.EventHandler(PostgreSqlSourcePage_Load);
      this.Layout += new System.Windows.Forms.LayoutEventHandler(this.PostgreSqlSourcePage_Layout);
      this.Resize += new System.EventHandler(this.PostgreSqlSourcePage_Resize);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox mHostName;
    private System.Windows.Forms.TextBox mPassword;
    private System.Windows.Forms.TextBox mUserName;
    private System.Windows.Forms.Label mHostnameLabel;
    private System.Windows.Forms.Label mUserNameLabel;
    private System.Windows.Forms.Label mDatabaseNameLabel;
    private System.Windows.Forms.Label mPasswordLabel;
    private System.Windows.Forms.Label mPortLabel;
    private System.Windows.Forms.TextBox mPort;
    private System.Windows.Forms.TextBox mDatabaseName;
    private System.Windows.Forms.TextBox mSchemaName;
    private System.Windows.Forms.Label mSchemaNameLabel;
  }
}
