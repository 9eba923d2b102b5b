namespace Jaltetor.TechWriter.Schema
{
    partial class ComplexTypeOptionsControl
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
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mSortNonSequencedContents = new System.Windows.Forms.CheckBox();
            this.mMergeComplexTypeTopics = new System.Windows.Forms.CheckBox();
            this.mOmitContentModelCompositor = new System.Windows.Forms.CheckBox();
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
            this.mOtherOptions.Controls.Add(this.mSortNonSequencedContents);
            this.mOtherOptions.Controls.Add(this.mMergeComplexTypeTopics);
            this.mOtherOptions.Controls.Add(this.mOmitContentModelCompositor);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(0, 241);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(637, 78);
            this.mOtherOptions.TabIndex = 58;
            // 
            // mSortNonSequencedContents
            // 
            this.mSortNonSequencedContents.AutoSize = true;
            this.mSortNonSequencedContents.Location = new System.Drawing.Point(7, 53);
            this.mSortNonSequencedContents.Name = "mSortNonSequencedContents";
            this.mSortNonSequencedContents.Size = new System.Drawing.Size(247, 17);
            this.mSortNonSequencedContents.TabIndex = 62;
            this.mSortNonSequencedContents.Text = "Sort non-sequenced contents in content model";
            this.mSortNonSequencedContents.UseVisualStyleBackColor = true;
            this.mSortNonSequencedContents.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mMergeComplexTypeTopics
            // 
            this.mMergeComplexTypeTopics.AutoSize = true;
            this.mMergeComplexTypeTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeComplexTypeTopics.Name = "mMergeComplexTypeTopics";
            this.mMergeComplexTypeTopics.Size = new System.Drawing.Size(314, 17);
            this.mMergeComplexTypeTopics.TabIndex = 13;
            this.mMergeComplexTypeTopics.Text = "Merge all complex types into a single topic (omit page breaks)";
            this.mMergeComplexTypeTopics.UseVisualStyleBackColor = true;
            this.mMergeComplexTypeTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOmitContentModelCompositor
            // 
            this.mOmitContentModelCompositor.AutoSize = true;
            this.mOmitContentModelCompositor.Location = new System.Drawing.Point(7, 30);
            this.mOmitContentModelCompositor.Name = "mOmitContentModelCompositor";
            this.mOmitContentModelCompositor.Size = new System.Drawing.Size(199, 17);
            this.mOmitContentModelCompositor.TabIndex = 63;
            this.mOmitContentModelCompositor.Text = "Omit compositors from content model";
            this.mOmitContentModelCompositor.UseVisualStyleBackColor = true;
            this.mOmitContentModelCompositor.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(0, 217);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(637, 24);
            this.mOtherHeading.TabIndex = 56;
            // 
            // mSummaryLayout
            // 
            this.mSummaryLayout.AdvancedDialogCaption = "Advanced Summary Options";
            this.mSummaryLayout.BackColor = System.Drawing.Color.Transparent;
            this.mSummaryLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryLayout.IncludeLabel = "Include the following:";
            this.mSummaryLayout.IsGrid = false;
            this.mSummaryLayout.Location = new System.Drawing.Point(0, 125);
            this.mSummaryLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mSummaryLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mSummaryLayout.Name = "mSummaryLayout";
            this.mSummaryLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mSummaryLayout.Size = new System.Drawing.Size(500, 92);
            this.mSummaryLayout.TabIndex = 55;
            // 
            // mSummaryHeading
            // 
            this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryHeading.Heading = "Options for Summary of Complex Types";
            this.mSummaryHeading.Location = new System.Drawing.Point(0, 101);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(637, 24);
            this.mSummaryHeading.TabIndex = 60;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Complex Type Options";
            this.mTopicLayout.BackColor = System.Drawing.Color.Transparent;
            this.mTopicLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicLayout.IncludeLabel = "Include the following:";
            this.mTopicLayout.IsGrid = false;
            this.mTopicLayout.Location = new System.Drawing.Point(0, 24);
            this.mTopicLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mTopicLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mTopicLayout.Name = "mTopicLayout";
            this.mTopicLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mTopicLayout.Size = new System.Drawing.Size(500, 77);
            this.mTopicLayout.TabIndex = 59;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Complex Type";
            this.mTopicHeading.Location = new System.Drawing.Point(0, 0);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(637, 24);
            this.mTopicHeading.TabIndex = 61;
            // 
            // ComplexTypeOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "ComplexTypeOptionsControl";
            this.Size = new System.Drawing.Size(637, 446);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Jaltetor.TechWriter.Common.LayoutControl mSummaryLayout;
        private System.Windows.Forms.Panel mOtherOptions;
        private System.Windows.Forms.CheckBox mMergeComplexTypeTopics;
        private Jaltetor.TechWriter.Common.OptionGroupControl mOtherHeading;
        private Jaltetor.TechWriter.Common.OptionGroupControl mSummaryHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mTopicLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mTopicHeading;
        private System.Windows.Forms.CheckBox mSortNonSequencedContents;
        private System.Windows.Forms.CheckBox mOmitContentModelCompositor;
    }
}
