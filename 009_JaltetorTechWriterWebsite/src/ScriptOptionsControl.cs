/*
 * Shows the website output options for scripts inside an options dialog. Bind takes the first
 * WebsiteReferenceSettings from the project's output settings. It feeds that object's per-script
 * and summary layout settings, with property lists and defaults from WebsiteLayoutFactory, into
 * two LayoutControls. It also binds the merge check box to MergeScriptTopics. Clicking that box
 * raises OptionChanged with the box as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
	public class ScriptOptionsControl : UserControl, IOptionsControl 
	{
		private int mOriginalTabWidth;
		private int mOriginalTabHeight;
		private OptionGroupControl mOtherHeading;
		private LayoutControl mSummaryLayout;
		private OptionGroupControl mSummaryHeading;
		private LayoutControl mTopicLayout;
		private CheckBox mMergeScriptTopics;
		private Panel mOtherOptions;
		private OptionGroupControl mTopicHeading;

		private WebsiteReferenceSettings mSettings = null;

		private IContainer components;

		public ScriptOptionsControl()
		{
			this.InitializeComponent();
			// The constructor runs the Layout handler itself, so the designer size of 656 by 336
			// is recorded even before a real layout pass.
			if (mOriginalTabWidth == 0)
			{
				WebServiceOptionsTab_Layout(this, null);
			}
		}

		public event EventHandler<EventArgs> OptionChanged;

		public string Heading
		{
			get
			{
				return "Scripts";
			}
		}

		public int Level
		{
			get
			{
				return 1;
			}
		}

		void OptionsTab_Resize(object sender, EventArgs e)
		{
			if (mOriginalTabWidth != 0)
			{
				int newWidth = this.Width;
				int newHeight = this.Height;
			}
		}

		public void Bind(Project project)
		{
			// An entry of another type gives null through as, so after the loop mSettings is
			// either the first match or null. If it is null, the calls below throw
			// NullReferenceException.
			foreach (object userSettings in project.GetOutputSettings())
			{
				mSettings = userSettings as WebsiteReferenceSettings;
				if (mSettings != null)
				{
					break;
				}
			}

			OrderedDictionary<string, LayoutProperty> layoutProperties = WebsiteLayoutFactory.GetScriptLayoutProperties();
			mTopicLayout.Bind(mSettings.ScriptLayoutSettings, layoutProperties, WebsiteLayoutFactory.GetDefaultScriptSettings(),
				false, false);
			mSummaryLayout.Bind(mSettings.ScriptSummaryLayoutSettings, WebsiteLayoutFactory.GetScriptSummaryLayoutProperties(),
				WebsiteLayoutFactory.GetDefaultScriptSummarySettings(),
				false, false);

			BindField(mMergeScriptTopics, "Checked", mSettings, "MergeScriptTopics");
		}

		public void Unbind()
		{
			// Only the field is cleared, and the check box keeps its data binding to the old
			// settings object.
			mSettings = null;
		}

		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void OnOptionClick(object sender, EventArgs e)
		{
			this.UpdateProject(sender);
		}

		private void UpdateProject(object sender)
		{
			if (this.OptionChanged != null)
			{
				// A new EventArgs is sent, and subscribers see the clicked control as sender.
				this.OptionChanged(sender, new EventArgs());
			}
		}



		private void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e)
		{
			// The first recorded size is kept, and later layouts leave it unchanged.
			if (mOriginalTabWidth == 0)
			{
				mOriginalTabWidth = this.Width;
				mOriginalTabHeight = this.Height;
			}
		}

		#region Component Designer generated code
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
			this.mSummaryLayout = new Jaltetor.TechWriter.Common.LayoutControl();
			this.mSummaryHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
			this.mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
			this.mMergeScriptTopics = new System.Windows.Forms.CheckBox();
			this.mOtherOptions = new System.Windows.Forms.Panel();
			this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
			this.mOtherOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// mOtherHeading
			// 
			this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherHeading.Heading = "Other Options";
			this.mOtherHeading.Location = new System.Drawing.Point(0, 217);
			this.mOtherHeading.Name = "mOtherHeading";
			this.mOtherHeading.Size = new System.Drawing.Size(656, 24);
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
			this.mSummaryHeading.Heading = "Options for Summary of Scripts";
			this.mSummaryHeading.Location = new System.Drawing.Point(0, 101);
			this.mSummaryHeading.Name = "mSummaryHeading";
			this.mSummaryHeading.Size = new System.Drawing.Size(656, 24);
			this.mSummaryHeading.TabIndex = 59;
			// 
			// mTopicLayout
			// 
			this.mTopicLayout.AdvancedDialogCaption = "Advanced Script Options";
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
			this.mTopicLayout.TabIndex = 60;
			// 
			// mMergeScriptTopics
			// 
			this.mMergeScriptTopics.AutoSize = true;
			this.mMergeScriptTopics.Location = new System.Drawing.Point(7, 7);
			this.mMergeScriptTopics.Name = "mMergeScriptTopics";
			this.mMergeScriptTopics.Size = new System.Drawing.Size(277, 17);
			this.mMergeScriptTopics.TabIndex = 13;
			this.mMergeScriptTopics.Text = "Merge all scripts into a single topic (omit page breaks)";
			this.mMergeScriptTopics.UseVisualStyleBackColor = true;
			this.mMergeScriptTopics.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mOtherOptions
			// 
			this.mOtherOptions.Controls.Add(this.mMergeScriptTopics);
			this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherOptions.Location = new System.Drawing.Point(0, 241);
			this.mOtherOptions.Name = "mOtherOptions";
			this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
			this.mOtherOptions.Size = new System.Drawing.Size(656, 53);
			this.mOtherOptions.TabIndex = 58;
			// 
			// mTopicHeading
			// 
			this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTopicHeading.Heading = "Options for each Script";
			this.mTopicHeading.Location = new System.Drawing.Point(0, 0);
			this.mTopicHeading.Name = "mTopicHeading";
			this.mTopicHeading.Size = new System.Drawing.Size(656, 24);
			this.mTopicHeading.TabIndex = 61;
			// 
			// ScriptOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mOtherOptions);
			this.Controls.Add(this.mOtherHeading);
			this.Controls.Add(this.mSummaryLayout);
			this.Controls.Add(this.mSummaryHeading);
			this.Controls.Add(this.mTopicLayout);
			this.Controls.Add(this.mTopicHeading);
			this.Name = "ScriptOptionsControl";
			this.Size = new System.Drawing.Size(656, 336);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
			this.Resize += new System.EventHandler(this.OptionsTab_Resize);
			this.mOtherOptions.ResumeLayout(false);
			this.mOtherOptions.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
