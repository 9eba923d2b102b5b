namespace Jaltetor.TechWriter
{
    partial class ExportOptionsPage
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
            this.mIcon2 = new System.Windows.Forms.PictureBox();
            this.mHint = new System.Windows.Forms.Label();
            this.mXhtmlFormat = new System.Windows.Forms.RadioButton();
            this.mXmlCommentsFormat = new System.Windows.Forms.RadioButton();
            this.mJavaDocFormat = new System.Windows.Forms.RadioButton();
            this.mPlainTextFormat = new System.Windows.Forms.RadioButton();
            this.mNativeFormat = new System.Windows.Forms.RadioButton();
            this.mXmlFile = new System.Windows.Forms.RadioButton();
            this.mCsvFile = new System.Windows.Forms.RadioButton();
            this.mFilePanel = new System.Windows.Forms.Panel();
            this.mFileLabel = new System.Windows.Forms.Label();
            this.mCommentPanel = new System.Windows.Forms.Panel();
            this.mCommentLabel = new System.Windows.Forms.Label();
            this.mExportPanel = new System.Windows.Forms.Panel();
            this.mModifiedOnly = new System.Windows.Forms.CheckBox();
            this.mExportLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mIcon2)).BeginInit();
            this.mFilePanel.SuspendLayout();
            this.mCommentPanel.SuspendLayout();
            this.mExportPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mIcon2
            // 
            this.mIcon2.Image = global::Jaltetor.TechWriter.Properties.Resources.Hint;
            this.mIcon2.Location = new System.Drawing.Point(5, 43);
            this.mIcon2.Name = "mIcon2";
            this.mIcon2.Size = new System.Drawing.Size(18, 29);
            this.mIcon2.TabIndex = 14;
            this.mIcon2.TabStop = false;
            // 
            // mHint
            // 
            this.mHint.Location = new System.Drawing.Point(29, 43);
            this.mHint.Name = "mHint";
            this.mHint.Size = new System.Drawing.Size(357, 29);
            this.mHint.TabIndex = 13;
            this.mHint.Text = "Check this box if you only wish to export those annotations that you modified usin" +
                "g the Annotation tab.";
            // 
            // mXhtmlFormat
            // 
            this.mXhtmlFormat.AutoSize = true;
            this.mXhtmlFormat.Location = new System.Drawing.Point(222, 20);
            this.mXhtmlFormat.Name = "mXhtmlFormat";
            this.mXhtmlFormat.Size = new System.Drawing.Size(62, 17);
            this.mXhtmlFormat.TabIndex = 15;
            this.mXhtmlFormat.Text = "XHTML";
            this.mXhtmlFormat.UseVisualStyleBackColor = true;
            // 
            // mXmlCommentsFormat
            // 
            this.mXmlCommentsFormat.AutoSize = true;
            this.mXmlCommentsFormat.Location = new System.Drawing.Point(222, 43);
            this.mXmlCommentsFormat.Name = "mXmlCommentsFormat";
            this.mXmlCommentsFormat.Size = new System.Drawing.Size(99, 17);
            this.mXmlCommentsFormat.TabIndex = 16;
            this.mXmlCommentsFormat.Text = "XML Comments";
            this.mXmlCommentsFormat.UseVisualStyleBackColor = true;
            // 
            // mJavaDocFormat
            // 
            this.mJavaDocFormat.AutoSize = true;
            this.mJavaDocFormat.Location = new System.Drawing.Point(7, 43);
            this.mJavaDocFormat.Name = "mJavaDocFormat";
            this.mJavaDocFormat.Size = new System.Drawing.Size(68, 17);
            this.mJavaDocFormat.TabIndex = 17;
            this.mJavaDocFormat.Text = "JavaDoc";
            this.mJavaDocFormat.UseVisualStyleBackColor = true;
            // 
            // mPlainTextFormat
            // 
            this.mPlainTextFormat.AutoSize = true;
            this.mPlainTextFormat.Location = new System.Drawing.Point(7, 20);
            this.mPlainTextFormat.Name = "mPlainTextFormat";
            this.mPlainTextFormat.Size = new System.Drawing.Size(72, 17);
            this.mPlainTextFormat.TabIndex = 18;
            this.mPlainTextFormat.Text = "Plain Text";
            this.mPlainTextFormat.UseVisualStyleBackColor = true;
            // 
            // mNativeFormat
            // 
            this.mNativeFormat.AutoSize = true;
            this.mNativeFormat.Location = new System.Drawing.Point(222, 20);
            this.mNativeFormat.Name = "mNativeFormat";
            this.mNativeFormat.Size = new System.Drawing.Size(91, 17);
            this.mNativeFormat.TabIndex = 19;
            this.mNativeFormat.Text = "Native Format";
            this.mNativeFormat.UseVisualStyleBackColor = true;
            this.mNativeFormat.CheckedChanged += new System.EventHandler(this.mNativeFormat_CheckedChanged);
            // 
            // mXmlFile
            // 
            this.mXmlFile.AutoSize = true;
            this.mXmlFile.Checked = true;
            this.mXmlFile.Location = new System.Drawing.Point(7, 20);
            this.mXmlFile.Name = "mXmlFile";
            this.mXmlFile.Size = new System.Drawing.Size(47, 17);
            this.mXmlFile.TabIndex = 21;
            this.mXmlFile.TabStop = true;
            this.mXmlFile.Text = "XML";
            this.mXmlFile.UseVisualStyleBackColor = true;
            // 
            // mCsvFile
            // 
            this.mCsvFile.AutoSize = true;
            this.mCsvFile.Location = new System.Drawing.Point(7, 43);
            this.mCsvFile.Name = "mCsvFile";
            this.mCsvFile.Size = new System.Drawing.Size(106, 17);
            this.mCsvFile.TabIndex = 22;
            this.mCsvFile.Text = "Comma-Delimited";
            this.mCsvFile.UseVisualStyleBackColor = true;
            this.mCsvFile.CheckedChanged += new System.EventHandler(this.mCsvFile_CheckedChanged);
            // 
            // mFilePanel
            // 
            this.mFilePanel.Controls.Add(this.mFileLabel);
            this.mFilePanel.Controls.Add(this.mXmlFile);
            this.mFilePanel.Controls.Add(this.mNativeFormat);
            this.mFilePanel.Controls.Add(this.mCsvFile);
            this.mFilePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mFilePanel.Location = new System.Drawing.Point(0, 0);
            this.mFilePanel.Name = "mFilePanel";
            this.mFilePanel.Size = new System.Drawing.Size(407, 69);
            this.mFilePanel.TabIndex = 26;
            // 
            // mFileLabel
            // 
            this.mFileLabel.AutoSize = true;
            this.mFileLabel.Location = new System.Drawing.Point(4, 4);
            this.mFileLabel.Name = "mFileLabel";
            this.mFileLabel.Size = new System.Drawing.Size(91, 13);
            this.mFileLabel.TabIndex = 23;
            this.mFileLabel.Text = "Export File Format";
            // 
            // mCommentPanel
            // 
            this.mCommentPanel.Controls.Add(this.mXhtmlFormat);
            this.mCommentPanel.Controls.Add(this.mXmlCommentsFormat);
            this.mCommentPanel.Controls.Add(this.mCommentLabel);
            this.mCommentPanel.Controls.Add(this.mJavaDocFormat);
            this.mCommentPanel.Controls.Add(this.mPlainTextFormat);
            this.mCommentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCommentPanel.Location = new System.Drawing.Point(0, 69);
            this.mCommentPanel.Name = "mCommentPanel";
            this.mCommentPanel.Size = new System.Drawing.Size(407, 69);
            this.mCommentPanel.TabIndex = 27;
            // 
            // mCommentLabel
            // 
            this.mCommentLabel.AutoSize = true;
            this.mCommentLabel.Location = new System.Drawing.Point(4, 4);
            this.mCommentLabel.Name = "mCommentLabel";
            this.mCommentLabel.Size = new System.Drawing.Size(83, 13);
            this.mCommentLabel.TabIndex = 23;
            this.mCommentLabel.Text = "Comment Model";
            // 
            // mExportPanel
            // 
            this.mExportPanel.Controls.Add(this.mModifiedOnly);
            this.mExportPanel.Controls.Add(this.mExportLabel);
            this.mExportPanel.Controls.Add(this.mHint);
            this.mExportPanel.Controls.Add(this.mIcon2);
            this.mExportPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mExportPanel.Location = new System.Drawing.Point(0, 138);
            this.mExportPanel.Name = "mExportPanel";
            this.mExportPanel.Size = new System.Drawing.Size(407, 80);
            this.mExportPanel.TabIndex = 28;
            // 
            // mModifiedOnly
            // 
            this.mModifiedOnly.AutoSize = true;
            this.mModifiedOnly.Location = new System.Drawing.Point(7, 20);
            this.mModifiedOnly.Name = "mModifiedOnly";
            this.mModifiedOnly.Size = new System.Drawing.Size(183, 17);
            this.mModifiedOnly.TabIndex = 24;
            this.mModifiedOnly.Text = "Include modified annotations only";
            this.mModifiedOnly.UseVisualStyleBackColor = true;
            // 
            // mExportLabel
            // 
            this.mExportLabel.AutoSize = true;
            this.mExportLabel.Location = new System.Drawing.Point(4, 4);
            this.mExportLabel.Name = "mExportLabel";
            this.mExportLabel.Size = new System.Drawing.Size(108, 13);
            this.mExportLabel.TabIndex = 23;
            this.mExportLabel.Text = "Annotations to Export";
            // 
            // ExportOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mExportPanel);
            this.Controls.Add(this.mCommentPanel);
            this.Controls.Add(this.mFilePanel);
            this.Heading = "Export Options";
            this.Name = "ExportOptionsPage";
            this.Size = new System.Drawing.Size(407, 221);
            this.Summary = "Specify the content and format of the export.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ExportOptionsPage_Layout);
            this.Resize += new System.EventHandler(this.ExportOptionsPage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mIcon2)).EndInit();
            this.mFilePanel.ResumeLayout(false);
            this.mFilePanel.PerformLayout();
            this.mCommentPanel.ResumeLayout(false);
            this.mCommentPanel.PerformLayout();
            this.mExportPanel.ResumeLayout(false);
            this.mExportPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox mIcon2;
        private System.Windows.Forms.Label mHint;
        private System.Windows.Forms.RadioButton mXhtmlFormat;
        private System.Windows.Forms.RadioButton mXmlCommentsFormat;
        private System.Windows.Forms.RadioButton mJavaDocFormat;
        private System.Windows.Forms.RadioButton mPlainTextFormat;
        private System.Windows.Forms.RadioButton mNativeFormat;
        private System.Windows.Forms.RadioButton mXmlFile;
        private System.Windows.Forms.RadioButton mCsvFile;
        private System.Windows.Forms.Panel mFilePanel;
        private System.Windows.Forms.Label mFileLabel;
        private System.Windows.Forms.Panel mCommentPanel;
        private System.Windows.Forms.Label mCommentLabel;
        private System.Windows.Forms.Panel mExportPanel;
        private System.Windows.Forms.Label mExportLabel;
        private System.Windows.Forms.CheckBox mModifiedOnly;
    }
}
