/*
 * Options page for Access forms. Bind finds the project's database reference settings and hands
 * the per-form and summary layout settings to two layout editors, along with their property lists
 * and defaults. It also ties the merge checkbox to MergeFormTopics. Clicking the checkbox raises
 * OptionChanged with the checkbox as sender. Edits made inside the layout editors are not relayed
 * by this class. Unbind only drops the settings reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public class FormOptionsControl : UserControl, IOptionsControl
	{
		private DatabaseReferenceSettings mSettings;
		private EventHandler<EventArgs> mOptionChanged;

		public FormOptionsControl()
		{
			InitializeComponent();
		}

		#region IOptionsControl Members

		public event EventHandler<EventArgs> OptionChanged
		{
			add { mOptionChanged += value; }
			remove { mOptionChanged -= value; }
		}

		public string Heading
		{
			get { return "Forms"; }
		}

		public int Level
		{
			get { return 1; }
		}

		public void Bind(Project project)
		{
			// Takes the first output settings object that is a DatabaseReferenceSettings and stops
			// looking, so any later ones are ignored.
			foreach (object settings in project.GetOutputSettings())
			{
				mSettings = settings as DatabaseReferenceSettings;
				if (mSettings != null)
					break;
			}

			OrderedDictionary<string, LayoutProperty> formOptions = DatabaseLayoutFactory.GetFormLayoutProperties();
			mTopicLayout.Bind(mSettings.FormLayoutSettings, formOptions,
				DatabaseLayoutFactory.GetDefaultFormSettings(), false, false);
			mSummaryLayout.Bind(mSettings.FormSummaryLayoutSettings, DatabaseLayoutFactory.GetFormSummaryLayoutProperties(),
				DatabaseLayoutFactory.GetDefaultFormSummarySettings(), false, false);
			BindField(mMergeFormTopics, "Checked", mSettings, "MergeFormTopics");
		}

		public void Unbind()
		{
			mSettings = null;
		}

		/// <summary>
		/// Clearing first lets Bind run again for another project without adding a second binding
		/// to the same property, which WinForms rejects. OnPropertyChanged writes each change to
		/// the settings object at once rather than waiting for validation.
		/// </summary>
		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void OnOptionClick(object sender, EventArgs e)
		{
			OnOptionChanged(sender);
		}

		private void OnOptionChanged(object sender)
		{
			if (mOptionChanged != null)
				mOptionChanged(sender, new EventArgs());
		}

		private void DatabaseOptionsTab_Layout(object sender, LayoutEventArgs e)
		{
		}

		private void DatabaseOptionsTab_Resize(object sender, EventArgs e)
		{
		}

		#endregion

		#region Component Designer generated code

		private IContainer components;
		private Panel mOtherOptions;
		private CheckBox mMergeFormTopics;
		private OptionGroupControl mOtherHeading;
		private LayoutControl mSummaryLayout;
		private OptionGroupControl mSummaryHeading;
		private LayoutControl mTopicLayout;
		private OptionGroupControl mTopicHeading;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			mOtherOptions = new Panel();
			mMergeFormTopics = new CheckBox();
			mOtherHeading = new OptionGroupControl();
			mSummaryLayout = new LayoutControl();
			mSummaryHeading = new OptionGroupControl();
			mTopicLayout = new LayoutControl();
			mTopicHeading = new OptionGroupControl();
			mOtherOptions.SuspendLayout();
			SuspendLayout();
			//
			// mOtherOptions
			//
			mOtherOptions.Controls.Add(mMergeFormTopics);
			mOtherOptions.Dock = DockStyle.Top;
			mOtherOptions.Location = new Point(3, 244);
			mOtherOptions.Name = "mOtherOptions";
			mOtherOptions.Padding = new Padding(4);
			mOtherOptions.Size = new Size(634, 27);
			mOtherOptions.TabIndex = 51;
			//
			// mMergeFormTopics
			//
			mMergeFormTopics.AutoSize = true;
			mMergeFormTopics.Location = new Point(7, 7);
			mMergeFormTopics.Name = "mMergeFormTopics";
			mMergeFormTopics.Size = new Size(272, 17);
			mMergeFormTopics.TabIndex = 13;
			mMergeFormTopics.Text = "Merge all forms into a single topic (omit page breaks)";
			mMergeFormTopics.UseVisualStyleBackColor = true;
			mMergeFormTopics.Click += new EventHandler(OnOptionClick);
			//
			// mOtherHeading
			//
			mOtherHeading.Dock = DockStyle.Top;
			mOtherHeading.Heading = "Other Options";
			mOtherHeading.Location = new Point(3, 220);
			mOtherHeading.Name = "mOtherHeading";
			mOtherHeading.Size = new Size(634, 24);
			mOtherHeading.TabIndex = 49;
			//
			// mSummaryLayout
			//
			mSummaryLayout.AdvancedDialogCaption = "Advanced Summary Options";
			mSummaryLayout.BackColor = Color.Transparent;
			mSummaryLayout.Dock = DockStyle.Top;
			mSummaryLayout.IncludeLabel = "Include the following:";
			mSummaryLayout.IsGrid = false;
			mSummaryLayout.Location = new Point(3, 128);
			mSummaryLayout.Margin = new Padding(0);
			mSummaryLayout.MaximumSize = new Size(500, 200);
			mSummaryLayout.Name = "mSummaryLayout";
			mSummaryLayout.Padding = new Padding(0, 18, 0, 0);
			mSummaryLayout.Size = new Size(500, 92);
			mSummaryLayout.TabIndex = 48;
			//
			// mSummaryHeading
			//
			mSummaryHeading.Dock = DockStyle.Top;
			mSummaryHeading.Heading = "Options for Summary of Forms";
			mSummaryHeading.Location = new Point(3, 104);
			mSummaryHeading.Name = "mSummaryHeading";
			mSummaryHeading.Size = new Size(634, 24);
			mSummaryHeading.TabIndex = 53;
			//
			// mTopicLayout
			//
			mTopicLayout.AdvancedDialogCaption = "Advanced Form Options";
			mTopicLayout.BackColor = Color.Transparent;
			mTopicLayout.Dock = DockStyle.Top;
			mTopicLayout.IncludeLabel = "Include the following:";
			mTopicLayout.IsGrid = false;
			mTopicLayout.Location = new Point(3, 27);
			mTopicLayout.Margin = new Padding(0);
			mTopicLayout.MaximumSize = new Size(500, 200);
			mTopicLayout.Name = "mTopicLayout";
			mTopicLayout.Padding = new Padding(0, 18, 0, 0);
			mTopicLayout.Size = new Size(500, 77);
			mTopicLayout.TabIndex = 52;
			//
			// mTopicHeading
			//
			mTopicHeading.Dock = DockStyle.Top;
			mTopicHeading.Heading = "Options for each Access Form";
			mTopicHeading.Location = new Point(3, 3);
			mTopicHeading.Name = "mTopicHeading";
			mTopicHeading.Size = new Size(634, 24);
			mTopicHeading.TabIndex = 54;
			//
			// FormOptionsControl
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(mOtherOptions);
			Controls.Add(mOtherHeading);
			Controls.Add(mSummaryLayout);
			Controls.Add(mSummaryHeading);
			Controls.Add(mTopicLayout);
			Controls.Add(mTopicHeading);
			Name = "FormOptionsControl";
			Padding = new Padding(3);
			Size = new Size(640, 461);
			mOtherOptions.ResumeLayout(false);
			mOtherOptions.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
