namespace Jaltetor.TechWriter
{
    partial class SplashForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mSplashPanel = new System.Windows.Forms.Panel();
            this.mFeatureLabel = new System.Windows.Forms.Label();
            this.mReleaseLabel = new System.Windows.Forms.Label();
            this.mActivateButton = new System.Windows.Forms.Button();
            this.mExitButton = new System.Windows.Forms.Button();
            this.mTrialLabel = new System.Windows.Forms.Label();
            this.mTryButton = new System.Windows.Forms.Button();
            this.mBuyButton = new System.Windows.Forms.Button();
            this.mSupportExpires = new System.Windows.Forms.Label();
            this.mSplashPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSplashPanel
            // 
            this.mSplashPanel.BackColor = System.Drawing.Color.Transparent;
            this.mSplashPanel.Controls.Add(this.mSupportExpires);
            this.mSplashPanel.Controls.Add(this.mFeatureLabel);
            this.mSplashPanel.Controls.Add(this.mReleaseLabel);
            this.mSplashPanel.Controls.Add(this.mActivateButton);
            this.mSplashPanel.Controls.Add(this.mExitButton);
            this.mSplashPanel.Controls.Add(this.mTrialLabel);
            this.mSplashPanel.Controls.Add(this.mTryButton);
            this.mSplashPanel.Controls.Add(this.mBuyButton);
            this.mSplashPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSplashPanel.Location = new System.Drawing.Point(0, 0);
            this.mSplashPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mSplashPanel.Name = "mSplashPanel";
            this.mSplashPanel.Size = new System.Drawing.Size(490, 273);
            this.mSplashPanel.TabIndex = 1;
            // 
            // mFeatureLabel
            // 
            this.mFeatureLabel.AutoSize = true;
            this.mFeatureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFeatureLabel.ForeColor = System.Drawing.Color.Black;
            this.mFeatureLabel.Location = new System.Drawing.Point(21, 62);
            this.mFeatureLabel.Name = "mFeatureLabel";
            this.mFeatureLabel.Size = new System.Drawing.Size(67, 17);
            this.mFeatureLabel.TabIndex = 6;
            this.mFeatureLabel.Text = "Release";
            // 
            // mReleaseLabel
            // 
            this.mReleaseLabel.AutoSize = true;
            this.mReleaseLabel.ForeColor = System.Drawing.Color.Black;
            this.mReleaseLabel.Location = new System.Drawing.Point(21, 101);
            this.mReleaseLabel.Name = "mReleaseLabel";
            this.mReleaseLabel.Size = new System.Drawing.Size(46, 13);
            this.mReleaseLabel.TabIndex = 5;
            this.mReleaseLabel.Text = "Release";
            // 
            // mActivateButton
            // 
            this.mActivateButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mActivateButton.Location = new System.Drawing.Point(116, 238);
            this.mActivateButton.Margin = new System.Windows.Forms.Padding(4);
            this.mActivateButton.Name = "mActivateButton";
            this.mActivateButton.Size = new System.Drawing.Size(64, 22);
            this.mActivateButton.TabIndex = 4;
            this.mActivateButton.Text = "Activate";
            this.mActivateButton.UseVisualStyleBackColor = true;
            this.mActivateButton.Visible = false;
            this.mActivateButton.Click += new System.EventHandler(this.mActivate_Click);
            // 
            // mExitButton
            // 
            this.mExitButton.BackColor = System.Drawing.Color.FromArgb(44, 120, 248);
            this.mExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mExitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mExitButton.ForeColor = System.Drawing.Color.White;
            this.mExitButton.Location = new System.Drawing.Point(458, 4);
            this.mExitButton.Margin = new System.Windows.Forms.Padding(4);
            this.mExitButton.Name = "mExitButton";
            this.mExitButton.Size = new System.Drawing.Size(28, 27);
            this.mExitButton.TabIndex = 3;
            this.mExitButton.Text = "X";
            this.mExitButton.UseVisualStyleBackColor = false;
            this.mExitButton.Visible = false;
            this.mExitButton.Click += new System.EventHandler(this.mExit_Click);
            // 
            // mTrialLabel
            // 
            this.mTrialLabel.AutoSize = true;
            this.mTrialLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.mTrialLabel.ForeColor = System.Drawing.Color.Black;
            this.mTrialLabel.Location = new System.Drawing.Point(21, 123);
            this.mTrialLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mTrialLabel.Name = "mTrialLabel";
            this.mTrialLabel.Size = new System.Drawing.Size(27, 13);
            this.mTrialLabel.TabIndex = 2;
            this.mTrialLabel.Text = "Trial";
            // 
            // mTryButton
            // 
            this.mTryButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mTryButton.Location = new System.Drawing.Point(18, 238);
            this.mTryButton.Margin = new System.Windows.Forms.Padding(4);
            this.mTryButton.Name = "mTryButton";
            this.mTryButton.Size = new System.Drawing.Size(49, 22);
            this.mTryButton.TabIndex = 1;
            this.mTryButton.Text = "Try";
            this.mTryButton.UseVisualStyleBackColor = true;
            this.mTryButton.Visible = false;
            this.mTryButton.Click += new System.EventHandler(this.mTryButton_Click);
            // 
            // mBuyButton
            // 
            this.mBuyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mBuyButton.Location = new System.Drawing.Point(67, 238);
            this.mBuyButton.Margin = new System.Windows.Forms.Padding(4);
            this.mBuyButton.Name = "mBuyButton";
            this.mBuyButton.Size = new System.Drawing.Size(49, 22);
            this.mBuyButton.TabIndex = 0;
            this.mBuyButton.Text = "Buy";
            this.mBuyButton.UseVisualStyleBackColor = true;
            this.mBuyButton.Visible = false;
            this.mBuyButton.Click += new System.EventHandler(this.mBuyButton_Click);
            // 
            // mSupportExpires
            // 
            this.mSupportExpires.AutoSize = true;
            this.mSupportExpires.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.mSupportExpires.ForeColor = System.Drawing.Color.Black;
            this.mSupportExpires.Location = new System.Drawing.Point(21, 145);
            this.mSupportExpires.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mSupportExpires.Name = "mSupportExpires";
            this.mSupportExpires.Size = new System.Drawing.Size(41, 13);
            this.mSupportExpires.TabIndex = 7;
            this.mSupportExpires.Text = "Expires";
            this.mSupportExpires.Visible = false;
            // 
            // SplashForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(490, 273);
            this.Controls.Add(this.mSplashPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.TransparencyKey = System.Drawing.Color.Red;
            this.mSplashPanel.ResumeLayout(false);
            this.mSplashPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mSplashPanel;
        private System.Windows.Forms.Button mTryButton;
        private System.Windows.Forms.Button mBuyButton;
        private System.Windows.Forms.Label mTrialLabel;
        private System.Windows.Forms.Button mExitButton;
        private System.Windows.Forms.Button mActivateButton;
        private System.Windows.Forms.Label mReleaseLabel;
        private System.Windows.Forms.Label mFeatureLabel;
        private System.Windows.Forms.Label mSupportExpires;
    }
}
