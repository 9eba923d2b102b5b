namespace Jaltetor.TechWriter.Website
{
   partial class PageOptionsControl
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
         this.mMergePageTopics = new System.Windows.Forms.CheckBox();
         this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
         this.mSummaryLayout = new Jaltetor.TechWriter.Common.LayoutControl();
         this.mSummaryHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
         this.mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
         this.mOtherOptions = new System.Windows.Forms.Panel();
         this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
         this.mOtherOptions.SuspendLayout();
         this.SuspendLayout();
         // 
         // mMergePageTopics
         // 
         this.mMergePageTopics.AutoSize = true;
         this.mMergePageTopics.Location = new System.Drawing.Point(7, 7);
         this.mMergePageTopics.Name = "mMergePageTopics";
         this.mMergePageTopics.Size = new System.Drawing.Size(276, 17);
         this.mMergePageTopics.TabIndex = 13;
         this.mMergePageTopics.Text = "Merge all pages into a single topic (omit page breaks)";
         this.mMergePageTopics.UseVisualStyleBackColor = true;
         this.mMergePageTopics.Click += new System.EventHandler(this.OnOptionClick);
         // 
         // mOtherHeading
         // 
         this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
         this.mOtherHeading.Heading = "Other Options";
         this.mOtherHeading.Location = new System.Drawing.Point(0, 217);
         this.mOtherHeading.Name = "mOtherHeading";
         this.mOtherHeading.Size = new System.Drawing.Size(656, 24);
         this.mOtherHeading.TabIndex = 35;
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
         this.mSummaryLayout.TabIndex = 34;
         // 
         // mSummaryHeading
         // 
         this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
         this.mSummaryHeading.Heading = "Options for Summary of Pages";
         this.mSummaryHeading.Location = new System.Drawing.Point(0, 101);
         this.mSummaryHeading.Name = "mSummaryHeading";
         this.mSummaryHeading.Size = new System.Drawing.Size(656, 24);
         this.mSummaryHeading.TabIndex = 38;
         // 
         // mTopicLayout
         // 
         this.mTopicLayout.AdvancedDialogCaption = "Advanced Page Options";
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
         this.mTopicLayout.TabIndex = 39;
         // 
         // mOtherOptions
         // 
         this.mOtherOptions.Controls.Add(this.mMergePageTopics);
         this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
         this.mOtherOptions.Location = new System.Drawing.Point(0, 241);
         this.mOtherOptions.Name = "mOtherOptions";
         this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
         this.mOtherOptions.Size = new System.Drawing.Size(656, 53);
         this.mOtherOptions.TabIndex = 37;
         // 
         // mTopicHeading
         // 
         this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
         this.mTopicHeading.Heading = "Options for each Page";
         this.mTopicHeading.Location = new System.Drawing.Point(0, 0);
         this.mTopicHeading.Name = "mTopicHeading";
         this.mTopicHeading.Size = new System.Drawing.Size(656, 24);
         this.mTopicHeading.TabIndex = 40;
         // 
         // PageOptionsControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.mOtherOptions);
         this.Controls.Add(this.mOtherHeading);
         this.Controls.Add(this.mSummaryLayout);
         this.Controls.Add(this.mSummaryHeading);
         this.Controls.Add(this.mTopicLayout);
         this.Controls.Add(this.mTopicHeading);
         this.Name = "PageOptionsControl";
         this.Size = new System.Drawing.Size(656, 334);
         this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
         this.Resize += new System.EventHandler(this.OptionsTab_Resize);
         this.mOtherOptions.ResumeLayout(false);
         this.mOtherOptions.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.CheckBox mMergePageTopics;
      private Common.OptionGroupControl mOtherHeading;
      private Common.LayoutControl mSummaryLayout;
      private Common.OptionGroupControl mSummaryHeading;
      private Common.LayoutControl mTopicLayout;
      private System.Windows.Forms.Panel mOtherOptions;
      private Common.OptionGroupControl mTopicHeading;
   }
}
