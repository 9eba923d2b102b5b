using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Website {
	partial class ImageOptionsControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mMergeImageTopics = new System.Windows.Forms.CheckBox();
            this.mSummaryHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mSummaryLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mOtherOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // mOtherOptions
            // 
            this.mOtherOptions.Controls.Add(this.mMergeImageTopics);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(0, 241);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(656, 53);
            this.mOtherOptions.TabIndex = 44;
            // 
            // mMergeImageTopics
            // 
            this.mMergeImageTopics.AutoSize = true;
            this.mMergeImageTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeImageTopics.Name = "mMergeImageTopics";
            this.mMergeImageTopics.Size = new System.Drawing.Size(280, 17);
            this.mMergeImageTopics.TabIndex = 13;
            this.mMergeImageTopics.Text = "Merge all images into a single topic (omit page breaks)";
            this.mMergeImageTopics.UseVisualStyleBackColor = true;
            this.mMergeImageTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mSummaryHeading
            // 
            this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryHeading.Heading = "Options for Summary of Images";
            this.mSummaryHeading.Location = new System.Drawing.Point(0, 101);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(656, 24);
            this.mSummaryHeading.TabIndex = 45;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Image Options";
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
            this.mTopicLayout.TabIndex = 46;
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(0, 217);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(656, 24);
            this.mOtherHeading.TabIndex = 42;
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
            this.mSummaryLayout.TabIndex = 41;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Image";
            this.mTopicHeading.Location = new System.Drawing.Point(0, 0);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(656, 24);
            this.mTopicHeading.TabIndex = 47;
            // 
            // ImageOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "ImageOptionsControl";
            this.Size = new System.Drawing.Size(656, 337);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
            this.Resize += new System.EventHandler(this.OptionsTab_Resize);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion

        private Panel mOtherOptions;
        private CheckBox mMergeImageTopics;
        private OptionGroupControl mSummaryHeading;
        private LayoutControl mTopicLayout;
        private OptionGroupControl mOtherHeading;
        private LayoutControl mSummaryLayout;
        private OptionGroupControl mTopicHeading;

	}
}
