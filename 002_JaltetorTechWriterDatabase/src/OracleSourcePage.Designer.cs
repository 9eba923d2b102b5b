namespace Jaltetor.TechWriter.Database
{
    partial class OracleSourcePage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mFileNameLabel = new System.Windows.Forms.Label();
            this.mUserNameLabel = new System.Windows.Forms.Label();
            this.mPasswordLabel = new System.Windows.Forms.Label();
            this.mDataSource = new System.Windows.Forms.TextBox();
            this.mUserName = new System.Windows.Forms.TextBox();
            this.mPassword = new System.Windows.Forms.TextBox();
            this.ctlOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mUseDatabaseAuthentication = new System.Windows.Forms.RadioButton();
            this.mUseWindowsAuthentication = new System.Windows.Forms.RadioButton();
            this.mIncludeMaterializedViews = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mFileNameLabel
            // 
            this.mFileNameLabel.AutoSize = true;
            this.mFileNameLabel.Location = new System.Drawing.Point(12, 13);
            this.mFileNameLabel.Name = "mFileNameLabel";
            this.mFileNameLabel.Size = new System.Drawing.Size(70, 13);
            this.mFileNameLabel.TabIndex = 0;
            this.mFileNameLabel.Text = "Data Source:";
            // 
            // mUserNameLabel
            // 
            this.mUserNameLabel.AutoSize = true;
            this.mUserNameLabel.Location = new System.Drawing.Point(32, 119);
            this.mUserNameLabel.Name = "mUserNameLabel";
            this.mUserNameLabel.Size = new System.Drawing.Size(63, 13);
            this.mUserNameLabel.TabIndex = 1;
            this.mUserNameLabel.Text = "User Name:";
            // 
            // mPasswordLabel
            // 
            this.mPasswordLabel.AutoSize = true;
            this.mPasswordLabel.Location = new System.Drawing.Point(32, 145);
            this.mPasswordLabel.Name = "mPasswordLabel";
            this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.mPasswordLabel.TabIndex = 2;
            this.mPasswordLabel.Text = "Password:";
            // 
            // mDataSource
            // 
            this.mDataSource.Location = new System.Drawing.Point(15, 29);
            this.mDataSource.Name = "mDataSource";
            this.mDataSource.Size = new System.Drawing.Size(361, 20);
            this.mDataSource.TabIndex = 0;
            this.mDataSource.TextChanged += new System.EventHandler(this.mDataSource_TextChanged);
            // 
            // mUserName
            // 
            this.mUserName.Enabled = false;
            this.mUserName.Location = new System.Drawing.Point(122, 116);
            this.mUserName.Name = "mUserName";
            this.mUserName.Size = new System.Drawing.Size(175, 20);
            this.mUserName.TabIndex = 3;
            // 
            // mPassword
            // 
            this.mPassword.Enabled = false;
            this.mPassword.Location = new System.Drawing.Point(122, 142);
            this.mPassword.Name = "mPassword";
            this.mPassword.PasswordChar = '*';
            this.mPassword.Size = new System.Drawing.Size(175, 20);
            this.mPassword.TabIndex = 4;
            // 
            // mUseDatabaseAuthentication
            // 
            this.mUseDatabaseAuthentication.AutoSize = true;
            this.mUseDatabaseAuthentication.Location = new System.Drawing.Point(15, 90);
            this.mUseDatabaseAuthentication.Name = "mUseDatabaseAuthentication";
            this.mUseDatabaseAuthentication.Size = new System.Drawing.Size(198, 17);
            this.mUseDatabaseAuthentication.TabIndex = 2;
            this.mUseDatabaseAuthentication.Text = "Connect using Oracle Authentication";
            this.mUseDatabaseAuthentication.UseVisualStyleBackColor = true;
            this.mUseDatabaseAuthentication.CheckedChanged += new System.EventHandler(this.mUseDatabaseAuthentication_CheckedChanged);
            // 
            // mUseWindowsAuthentication
            // 
            this.mUseWindowsAuthentication.AutoSize = true;
            this.mUseWindowsAuthentication.Checked = true;
            this.mUseWindowsAuthentication.Location = new System.Drawing.Point(15, 64);
            this.mUseWindowsAuthentication.Name = "mUseWindowsAuthentication";
            this.mUseWindowsAuthentication.Size = new System.Drawing.Size(211, 17);
            this.mUseWindowsAuthentication.TabIndex = 1;
            this.mUseWindowsAuthentication.TabStop = true;
            this.mUseWindowsAuthentication.Text = "Connect using Windows Authentication";
            this.mUseWindowsAuthentication.UseVisualStyleBackColor = true;
            // 
            // mIncludeMaterializedViews
            // 
            this.mIncludeMaterializedViews.AutoSize = true;
            this.mIncludeMaterializedViews.Location = new System.Drawing.Point(32, 170);
            this.mIncludeMaterializedViews.Name = "mIncludeMaterializedViews";
            this.mIncludeMaterializedViews.Size = new System.Drawing.Size(149, 17);
            this.mIncludeMaterializedViews.TabIndex = 5;
            this.mIncludeMaterializedViews.Text = "Include materialized views";
            this.mIncludeMaterializedViews.UseVisualStyleBackColor = true;
            // 
            // OracleSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mIncludeMaterializedViews);
            this.Controls.Add(this.mUseDatabaseAuthentication);
            this.Controls.Add(this.mUseWindowsAuthentication);
            this.Controls.Add(this.mPassword);
            this.Controls.Add(this.mFileNameLabel);
            this.Controls.Add(this.mPasswordLabel);
            this.Controls.Add(this.mDataSource);
            this.Controls.Add(this.mUserNameLabel);
            this.Controls.Add(this.mUserName);
            this.Name = "OracleSourcePage";
            this.Size = new System.Drawing.Size(386, 206);
            this.Load += new System.EventHandler(this.OracleSourcePage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OracleSourcePage_Layout);
            this.Resize += new System.EventHandler(this.OracleSourcePage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mFileNameLabel;
        private System.Windows.Forms.Label mUserNameLabel;
        private System.Windows.Forms.Label mPasswordLabel;
        private System.Windows.Forms.TextBox mDataSource;
        private System.Windows.Forms.TextBox mUserName;
        private System.Windows.Forms.TextBox mPassword;
        private System.Windows.Forms.OpenFileDialog ctlOpenFileDialog;
        private System.Windows.Forms.RadioButton mUseDatabaseAuthentication;
        private System.Windows.Forms.RadioButton mUseWindowsAuthentication;
        private System.Windows.Forms.CheckBox mIncludeMaterializedViews;
    }
}
