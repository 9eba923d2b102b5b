/*
 * Builds the table options view from controls docked to the top. The control added last takes the
 * top edge first, so the Add order stacks the topic heading and layout, then the summary heading
 * and layout, then the other heading, then the panel. The panel holds two check boxes whose clicks
 * go to OnOptionClick.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	partial class TableOptionsControl
	{
		private IContainer components = null;
		private CheckBox mSortTableColumns;
		private LayoutControl mSummaryLayout;
		private OptionGroupControl mOtherHeading;
		private Panel mOtherOptions;
		private OptionGroupControl mSummaryHeading;
		private LayoutControl mTopicLayout;
		private OptionGroupControl mTopicHeading;
		private CheckBox mMergeTableTopics;


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.mMergeTableTopics = new System.Windows.Forms.CheckBox();
			this.mSortTableColumns = new System.Windows.Forms.CheckBox();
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
			this.mOtherOptions.Controls.Add(this.mMergeTableTopics);
			this.mOtherOptions.Controls.Add(this.mSortTableColumns);
			this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherOptions.Location = new System.Drawing.Point(3, 241);
			this.mOtherOptions.Name = "mOtherOptions";
			this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
			this.mOtherOptions.Size = new System.Drawing.Size(746, 53);
			this.mOtherOptions.TabIndex = 30;
			// 
			// mMergeTableTopics
			// 
			this.mMergeTableTopics.AutoSize = true;
			this.mMergeTableTopics.Location = new System.Drawing.Point(7, 7);
			this.mMergeTableTopics.Name = "mMergeTableTopics";
			this.mMergeTableTopics.Size = new System.Drawing.Size(275, 17);
			this.mMergeTableTopics.TabIndex = 13;
			this.mMergeTableTopics.Text = "Merge all tables into a single topic (omit page breaks)";
			this.mMergeTableTopics.UseVisualStyleBackColor = true;
			this.mMergeTableTopics.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mSortTableColumns
			// 
			this.mSortTableColumns.AutoSize = true;
			this.mSortTableColumns.Location = new System.Drawing.Point(7, 30);
			this.mSortTableColumns.Name = "mSortTableColumns";
			this.mSortTableColumns.Size = new System.Drawing.Size(116, 17);
			this.mSortTableColumns.TabIndex = 9;
			this.mSortTableColumns.Text = "Sort column listings";
			this.mSortTableColumns.UseVisualStyleBackColor = true;
			this.mSortTableColumns.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mOtherHeading
			// 
			this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherHeading.Heading = "Other Options";
			this.mOtherHeading.Location = new System.Drawing.Point(3, 217);
			this.mOtherHeading.Name = "mOtherHeading";
			this.mOtherHeading.Size = new System.Drawing.Size(746, 24);
			this.mOtherHeading.TabIndex = 23;
			// 
			// mSummaryLayout
			// 
			this.mSummaryLayout.AdvancedDialogCaption = "Advanced Summary Options";
			this.mSummaryLayout.BackColor = System.Drawing.Color.Transparent;
			this.mSummaryLayout.Dock = System.Windows.Forms.DockStyle.Top;
			this.mSummaryLayout.IncludeLabel = "Include the following:";
			this.mSummaryLayout.IsGrid = false;
			this.mSummaryLayout.Location = new System.Drawing.Point(3, 125);
			this.mSummaryLayout.Margin = new System.Windows.Forms.Padding(0);
			this.mSummaryLayout.MaximumSize = new System.Drawing.Size(500, 200);
			this.mSummaryLayout.Name = "mSummaryLayout";
			this.mSummaryLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
			this.mSummaryLayout.Size = new System.Drawing.Size(500, 92);
			this.mSummaryLayout.TabIndex = 22;
			// 
			// mSummaryHeading
			// 
			this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mSummaryHeading.Heading = "Options for Summary of Tables";
			this.mSummaryHeading.Location = new System.Drawing.Point(3, 101);
			this.mSummaryHeading.Name = "mSummaryHeading";
			this.mSummaryHeading.Size = new System.Drawing.Size(746, 24);
			this.mSummaryHeading.TabIndex = 32;
			// 
			// mTopicLayout
			// 
			this.mTopicLayout.AdvancedDialogCaption = "Advanced Table Options";
			this.mTopicLayout.BackColor = System.Drawing.Color.Transparent;
			this.mTopicLayout.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTopicLayout.IncludeLabel = "Include the following:";
			this.mTopicLayout.IsGrid = false;
			this.mTopicLayout.Location = new System.Drawing.Point(3, 24);
			this.mTopicLayout.Margin = new System.Windows.Forms.Padding(0);
			this.mTopicLayout.MaximumSize = new System.Drawing.Size(500, 200);
			this.mTopicLayout.Name = "mTopicLayout";
			this.mTopicLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
			this.mTopicLayout.Size = new System.Drawing.Size(500, 77);
			this.mTopicLayout.TabIndex = 32;
			// 
			// mTopicHeading
			// 
			this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTopicHeading.Heading = "Options for each Table";
			this.mTopicHeading.Location = new System.Drawing.Point(3, 0);
			this.mTopicHeading.Name = "mTopicHeading";
			this.mTopicHeading.Size = new System.Drawing.Size(746, 24);
			this.mTopicHeading.TabIndex = 33;
			// 
			// TableOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mOtherOptions);
			this.Controls.Add(this.mOtherHeading);
			this.Controls.Add(this.mSummaryLayout);
			this.Controls.Add(this.mSummaryHeading);
			this.Controls.Add(this.mTopicLayout);
			this.Controls.Add(this.mTopicHeading);
			this.Name = "TableOptionsControl";
			this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.Size = new System.Drawing.Size(752, 708);
			this.mOtherOptions.ResumeLayout(false);
			this.mOtherOptions.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
