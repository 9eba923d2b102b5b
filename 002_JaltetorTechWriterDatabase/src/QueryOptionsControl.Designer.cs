namespace Jaltetor.TechWriter.Database
{
    partial class QueryOptionsControl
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
            this.mMergeQueryTopics = new System.Windows.Forms.CheckBox();
            this.mSortQueryColumns = new System.Windows.Forms.CheckBox();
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
            this.mOtherOptions.Controls.Add(this.mMergeQueryTopics);
            this.mOtherOptions.Controls.Add(this.mSortQueryColumns);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(3, 244);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(634, 53);
            this.mOtherOptions.TabIndex = 44;
            // 
            // mMergeQueryTopics
            // 
            this.mMergeQueryTopics.AutoSize = true;
            this.mMergeQueryTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeQueryTopics.Name = "mMergeQueryTopics";
            this.mMergeQueryTopics.Size = new System.Drawing.Size(281, 17);
            this.mMergeQueryTopics.TabIndex = 13;
            this.mMergeQueryTopics.Text = "Merge all queries into a single topic (omit page breaks)";
            this.mMergeQueryTopics.UseVisualStyleBackColor = true;
            this.mMergeQueryTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mSortQueryColumns
            // 
            this.mSortQueryColumns.AutoSize = true;
            this.mSortQueryColumns.Location = new System.Drawing.Point(7, 30);
            this.mSortQueryColumns.Name = "mSortQueryColumns";
            this.mSortQueryColumns.Size = new System.Drawing.Size(116, 17);
            this.mSortQueryColumns.TabIndex = 9;
            this.mSortQueryColumns.Text = "Sort column listings";
            this.mSortQueryColumns.UseVisualStyleBackColor = true;
            this.mSortQueryColumns.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(3, 220);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(634, 24);
            this.mOtherHeading.TabIndex = 42;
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
            this.mSummaryLayout.TabIndex = 41;
            // 
            // mSummaryHeading
            // 
            this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryHeading.Heading = "Options for Summary of Queries";
            this.mSummaryHeading.Location = new System.Drawing.Point(3, 104);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(634, 24);
            this.mSummaryHeading.TabIndex = 46;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Query Options";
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
            this.mTopicLayout.TabIndex = 45;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Access Query";
            this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(634, 24);
            this.mTopicHeading.TabIndex = 47;
            // 
            // QueryOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "QueryOptionsControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(640, 461);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mOtherOptions;
        private System.Windows.Forms.CheckBox mMergeQueryTopics;
        private System.Windows.Forms.CheckBox mSortQueryColumns;
        private Common.OptionGroupControl mOtherHeading;
        private Common.LayoutControl mSummaryLayout;
        private Common.OptionGroupControl mSummaryHeading;
        private Common.LayoutControl mTopicLayout;
        private Common.OptionGroupControl mTopicHeading;
    }
}
