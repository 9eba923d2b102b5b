/*
 * Options page for stored procedures. Bind locates the project's database reference settings and
 * passes the per-procedure and summary layout settings, property lists and defaults to two layout
 * editors. It then binds the merge checkbox to MergeProcedureTopics. A checkbox click is forwarded
 * as OptionChanged with the checkbox as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public class ProcedureOptionsControl : UserControl, IOptionsControl
	{
		private DatabaseReferenceSettings mSettings;
		private EventHandler<EventArgs> mOptionChanged;

		public ProcedureOptionsControl()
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
			get { return "Stored Procedures"; }
		}

		public int Level
		{
			get { return 1; }
		}

		public void Bind(Project project)
		{
			// Keeps the first DatabaseReferenceSettings among the output settings and stops
			// looking.
			foreach (object settings in project.GetOutputSettings())
			{
				mSettings = settings as DatabaseReferenceSettings;
				if (mSettings != null)
					break;
			}

			OrderedDictionary<string, LayoutProperty> procedureOptions = DatabaseLayoutFactory.GetProcedureLayoutProperties();
			mTopicLayout.Bind(mSettings.ProcedureLayoutSettings, procedureOptions,
				DatabaseLayoutFactory.GetDefaultProcedureSettings(), false, false);
			mSummaryLayout.Bind(mSettings.ProcedureSummaryLayoutSettings, DatabaseLayoutFactory.GetProcedureSummaryLayoutProperties(),
				DatabaseLayoutFactory.GetDefaultProcedureSummarySettings(), false, false);
			BindField(mMergeProcedureTopics, "Checked", mSettings, "MergeProcedureTopics");
		}

		/// <summary>
		/// Existing bindings are cleared so a repeated Bind replaces the Checked binding rather
		/// than duplicating it. Updates reach the settings object as soon as the box changes.
		/// </summary>
		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		public void Unbind()
		{
			mSettings = null;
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

		#endregion

		#region Component Designer generated code

		private IContainer components;
		private Panel mOtherOptions;
		private CheckBox mMergeProcedureTopics;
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

		/// <summary>
		/// All panels dock to the top and are added bottom-first, because WinForms docks the
		/// last-added control outermost. This gives the stacked order shown by the Locations, from
		/// the topic heading at y=3 down to the other-options panel at y=244.
		/// </summary>
		private void InitializeComponent()
		{
			mOtherOptions = new Panel();
			mMergeProcedureTopics = new CheckBox();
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
			mOtherOptions.Controls.Add(mMergeProcedureTopics);
			mOtherOptions.Dock = DockStyle.Top;
			mOtherOptions.Location = new Point(3, 244);
			mOtherOptions.Name = "mOtherOptions";
			mOtherOptions.Padding = new Padding(4);
			mOtherOptions.Size = new Size(634, 28);
			mOtherOptions.TabIndex = 58;
			//
			// mMergeProcedureTopics
			//
			mMergeProcedureTopics.AutoSize = true;
			mMergeProcedureTopics.Location = new Point(7, 7);
			mMergeProcedureTopics.Name = "mMergeProcedureTopics";
			mMergeProcedureTopics.Size = new Size(300, 17);
			mMergeProcedureTopics.TabIndex = 13;
			mMergeProcedureTopics.Text = "Merge all procedures into a single topic (omit page breaks)";
			mMergeProcedureTopics.UseVisualStyleBackColor = true;
			mMergeProcedureTopics.Click += new EventHandler(OnOptionClick);
			//
			// mOtherHeading
			//
			mOtherHeading.Dock = DockStyle.Top;
			mOtherHeading.Heading = "Other Options";
			mOtherHeading.Location = new Point(3, 220);
			mOtherHeading.Name = "mOtherHeading";
			mOtherHeading.Size = new Size(634, 24);
			mOtherHeading.TabIndex = 56;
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
			mSummaryLayout.TabIndex = 55;
			//
			// mSummaryHeading
			//
			mSummaryHeading.Dock = DockStyle.Top;
			mSummaryHeading.Heading = "Options for Summary of Stored Procedures";
			mSummaryHeading.Location = new Point(3, 104);
			mSummaryHeading.Name = "mSummaryHeading";
			mSummaryHeading.Size = new Size(634, 24);
			mSummaryHeading.TabIndex = 60;
			//
			// mTopicLayout
			//
			mTopicLayout.AdvancedDialogCaption = "Advanced Stored Procedure Options";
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
			mTopicLayout.TabIndex = 59;
			//
			// mTopicHeading
			//
			mTopicHeading.Dock = DockStyle.Top;
			mTopicHeading.Heading = "Options for each Stored Procedure";
			mTopicHeading.Location = new Point(3, 3);
			mTopicHeading.Name = "mTopicHeading";
			mTopicHeading.Size = new Size(634, 24);
			mTopicHeading.TabIndex = 61;
			//
			// ProcedureOptionsControl
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(mOtherOptions);
			Controls.Add(mOtherHeading);
			Controls.Add(mSummaryLayout);
			Controls.Add(mSummaryHeading);
			Controls.Add(mTopicLayout);
			Controls.Add(mTopicHeading);
			Name = "ProcedureOptionsControl";
			Padding = new Padding(3);
			Size = new Size(640, 461);
			mOtherOptions.ResumeLayout(false);
			mOtherOptions.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
