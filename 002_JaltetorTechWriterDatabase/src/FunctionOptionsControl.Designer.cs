namespace Jaltetor.TechWriter.Database
{
    partial class FunctionOptionsControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mMergeFunctionTopics = new System.Windows.Forms.CheckBox();
            this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mSummaryLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mSummaryHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mOtherOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // mOtherOptions
            // 
            this.mOtherOptions.Controls.Add(this.mMergeFunctionTopics);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(3, 244);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(634, 28);
            this.mOtherOptions.TabIndex = 51;
            // 
            // mMergeFunctionTopics
            // 
            this.mMergeFunctionTopics.AutoSize = true;
            this.mMergeFunctionTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeFunctionTopics.Name = "mMergeFunctionTopics";
            this.mMergeFunctionTopics.Size = new System.Drawing.Size(290, 17);
            this.mMergeFunctionTopics.TabIndex = 13;
            this.mMergeFunctionTopics.Text = "Merge all functions into a single topic (omit page breaks)";
            this.mMergeFunctionTopics.UseVisualStyleBackColor = true;
            this.mMergeFunctionTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(3, 220);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(634, 24);
            this.mOtherHeading.TabIndex = 49;
            // 
            // mSummaryLayout
            // 
            this.mSummaryLayout.AdvancedDialogCaption = "Advanced Summary Options";
            this.mSummaryLayout.BackColor = System.Drawing.Color.Transparent;
            this.mSummaryLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryLayout.IncludeLabel = "Include the following:";
            this.mSummaryLayout.IsGrid = false;
            this.mSummaryLayout.Location = new System.Drawing.Point(3, 128);
            this.mSummaryLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mSummaryLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mSummaryLayout.Name = "mSummaryLayout";
            this.mSummaryLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mSummaryLayout.Size = new System.Drawing.Size(500, 92);
            this.mSummaryLayout.TabIndex = 48;
            // 
            // mSummaryHeading
            // 
            this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryHeading.Heading = "Options for Summary of Functions";
            this.mSummaryHeading.Location = new System.Drawing.Point(3, 104);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(634, 24);
            this.mSummaryHeading.TabIndex = 53;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Function Options";
            this.mTopicLayout.BackColor = System.Drawing.Color.Transparent;
            this.mTopicLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicLayout.IncludeLabel = "Include the following:";
            this.mTopicLayout.IsGrid = false;
            this.mTopicLayout.Location = new System.Drawing.Point(3, 27);
            this.mTopicLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mTopicLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mTopicLayout.Name = "mTopicLayout";
            this.mTopicLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mTopicLayout.Size = new System.Drawing.Size(500, 77);
            this.mTopicLayout.TabIndex = 52;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Function";
            this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(634, 24);
            this.mTopicHeading.TabIndex = 54;
            // 
            // FunctionOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "FunctionOptionsControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(640, 461);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel mOtherOptions;
        private System.Windows.Forms.CheckBox mMergeFunctionTopics;
        private Jaltetor.TechWriter.Common.OptionGroupControl mOtherHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mSummaryLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mSummaryHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mTopicLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mTopicHeading;
    }
}
