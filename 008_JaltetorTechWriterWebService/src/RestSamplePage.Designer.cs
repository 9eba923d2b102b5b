namespace Jaltetor.TechWriter.WebService
{
    partial class RestSamplePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestSamplePage));
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mSampleContentPathLabel = new System.Windows.Forms.Label();
            this.mSampleContentPath = new System.Windows.Forms.TextBox();
            this.mContentPathSelectButton = new System.Windows.Forms.Button();
            this.mSampleUrlLabel = new System.Windows.Forms.Label();
            this.mSampleUrl = new System.Windows.Forms.TextBox();
            this.mSampleHint = new System.Windows.Forms.Label();
            this.mSampleHintIcon = new System.Windows.Forms.PictureBox();
            this.mContentType = new System.Windows.Forms.ComboBox();
            this.mContentTypeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mSampleHintIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "XML files (*.xml)|*.xml|Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // mSampleContentPathLabel
            // 
            this.mSampleContentPathLabel.AutoSize = true;
            this.mSampleContentPathLabel.Enabled = false;
            this.mSampleContentPathLabel.Location = new System.Drawing.Point(11, 62);
            this.mSampleContentPathLabel.Name = "mSampleContentPathLabel";
            this.mSampleContentPathLabel.Size = new System.Drawing.Size(197, 13);
            this.mSampleContentPathLabel.TabIndex = 4;
            this.mSampleContentPathLabel.Text = "Request Content (from local file or URL):";
            // 
            // mSampleContentPath
            // 
            this.mSampleContentPath.Enabled = false;
            this.mSampleContentPath.Location = new System.Drawing.Point(14, 78);
            this.mSampleContentPath.Name = "mSampleContentPath";
            this.mSampleContentPath.Size = new System.Drawing.Size(360, 20);
            this.mSampleContentPath.TabIndex = 2;
            // 
            // mContentPathSelectButton
            // 
            this.mContentPathSelectButton.Enabled = false;
            this.mContentPathSelectButton.Location = new System.Drawing.Point(380, 75);
            this.mContentPathSelectButton.Name = "mContentPathSelectButton";
            this.mContentPathSelectButton.Size = new System.Drawing.Size(61, 24);
            this.mContentPathSelectButton.TabIndex = 3;
            this.mContentPathSelectButton.Text = "Select...";
            this.mContentPathSelectButton.UseVisualStyleBackColor = true;
            this.mContentPathSelectButton.Click += new System.EventHandler(this.mContentPathSelectButton_Click);
            // 
            // mSampleUrlLabel
            // 
            this.mSampleUrlLabel.AutoSize = true;
            this.mSampleUrlLabel.Location = new System.Drawing.Point(11, 11);
            this.mSampleUrlLabel.Name = "mSampleUrlLabel";
            this.mSampleUrlLabel.Size = new System.Drawing.Size(75, 13);
            this.mSampleUrlLabel.TabIndex = 10;
            this.mSampleUrlLabel.Text = "Request URL:";
            // 
            // mSampleUrl
            // 
            this.mSampleUrl.Location = new System.Drawing.Point(14, 27);
            this.mSampleUrl.Name = "mSampleUrl";
            this.mSampleUrl.Size = new System.Drawing.Size(427, 20);
            this.mSampleUrl.TabIndex = 1;
            // 
            // mSampleHint
            // 
            this.mSampleHint.Location = new System.Drawing.Point(45, 168);
            this.mSampleHint.Name = "mSampleHint";
            this.mSampleHint.Size = new System.Drawing.Size(396, 80);
            this.mSampleHint.TabIndex = 22;
            this.mSampleHint.Text = "Specify a sample request URL by substituting test values for the template placeho" +
                "lders.\r\n\r\nTechWriter will document the response returned by your method when ca" +
                "lled with these request settings.";
            // 
            // mSampleHintIcon
            // 
            this.mSampleHintIcon.Image = ((System.Drawing.Image)(resources.GetObject("mSampleHintIcon.Image")));
            this.mSampleHintIcon.Location = new System.Drawing.Point(14, 168);
            this.mSampleHintIcon.Name = "mSampleHintIcon";
            this.mSampleHintIcon.Size = new System.Drawing.Size(25, 20);
            this.mSampleHintIcon.TabIndex = 21;
            this.mSampleHintIcon.TabStop = false;
            // 
            // mContentType
            // 
            this.mContentType.FormattingEnabled = true;
            this.mContentType.Items.AddRange(new object[] {
            "",
            "application/xml",
            "text/xml",
            "application/x-www-form-urlencoded",
            "application/octet-stream"});
            this.mContentType.Location = new System.Drawing.Point(14, 128);
            this.mContentType.Name = "mContentType";
            this.mContentType.Size = new System.Drawing.Size(194, 21);
            this.mContentType.TabIndex = 4;
            // 
            // mContentTypeLabel
            // 
            this.mContentTypeLabel.AutoSize = true;
            this.mContentTypeLabel.Location = new System.Drawing.Point(11, 112);
            this.mContentTypeLabel.Name = "mContentTypeLabel";
            this.mContentTypeLabel.Size = new System.Drawing.Size(117, 13);
            this.mContentTypeLabel.TabIndex = 23;
            this.mContentTypeLabel.Text = "Request Content Type:";
            // 
            // RestSamplePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mContentType);
            this.Controls.Add(this.mContentTypeLabel);
            this.Controls.Add(this.mSampleHint);
            this.Controls.Add(this.mSampleHintIcon);
            this.Controls.Add(this.mSampleUrl);
            this.Controls.Add(this.mContentPathSelectButton);
            this.Controls.Add(this.mSampleContentPathLabel);
            this.Controls.Add(this.mSampleUrlLabel);
            this.Controls.Add(this.mSampleContentPath);
            this.Name = "RestSamplePage";
            this.Size = new System.Drawing.Size(451, 299);
            this.Load += new System.EventHandler(this.RestSamplePage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.RestSamplePage_Layout);
            this.Resize += new System.EventHandler(this.RestSamplePage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mSampleHintIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
        private System.Windows.Forms.Label mSampleContentPathLabel;
        private System.Windows.Forms.TextBox mSampleContentPath;
        private System.Windows.Forms.Button mContentPathSelectButton;
        private System.Windows.Forms.Label mSampleUrlLabel;
        private System.Windows.Forms.TextBox mSampleUrl;
        private System.Windows.Forms.PictureBox mSampleHintIcon;
        private System.Windows.Forms.Label mSampleHint;
        private System.Windows.Forms.ComboBox mContentType;
        private System.Windows.Forms.Label mContentTypeLabel;
    }
}
