/*
 * Options page, headed "Reports" at level 1, that edits the project's DatabaseReferenceSettings.
 * Bind finds that settings object among the project's output settings and attaches two layout
 * editors to its report and report-summary layout settings. It then data-binds the merge checkbox
 * to MergeReportTopics. Clicks on that checkbox raise OptionChanged, and Unbind only drops the
 * settings reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public class ReportOptionsControl : UserControl, IOptionsControl
	{
		#region Members

		private IContainer components;

		private DatabaseReferenceSettings mSettings;

		#endregion

		#region Constructors

		public ReportOptionsControl( )
		{
			InitializeComponent( );
		}

		#endregion

		#region Public Events

		public event EventHandler<EventArgs> OptionChanged;

		#endregion

		#region IOptionsControl Members

		public string Heading
		{
			get { return "Reports"; }
		}

		public int Level
		{
			get { return 1; }
		}

		public void Bind( Project project )
		{
			// Takes the first DatabaseReferenceSettings found; if the project has none, mSettings
			// stays null and the calls below dereference it.
			foreach ( object item in project.GetOutputSettings( ) )
			{
				mSettings = item as DatabaseReferenceSettings;

				if ( mSettings != null )
					break;
			}

			OrderedDictionary<string, LayoutProperty> props = DatabaseLayoutFactory.GetReportLayoutProperties( );

			mTopicLayout.Bind( mSettings.ReportLayoutSettings, props, DatabaseLayoutFactory.GetDefaultReportSettings( ), false, false );
			mSummaryLayout.Bind( mSettings.ReportSummaryLayoutSettings, DatabaseLayoutFactory.GetReportSummaryLayoutProperties( ), DatabaseLayoutFactory.GetDefaultReportSummarySettings( ), false, false );

			BindField( mMergeReportTopics, "Checked", mSettings, "MergeReportTopics" );
		}

		public void Unbind( )
		{
			// Existing data bindings on the checkbox stay attached; only the field is cleared.
			mSettings = null;
		}

		#endregion

		#region Overridden Methods

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
				components.Dispose( );

			base.Dispose( disposing );
		}

		#endregion

		#region Methods

		private void BindField( Control control, string property, object source, string member )
		{
			// Clearing first lets Bind run repeatedly, since adding a second binding for the same
			// property throws.
			control.DataBindings.Clear( );
			// OnPropertyChanged writes to the source as soon as the control's value changes, not
			// when it loses focus.
			control.DataBindings.Add( property, source, member, false, DataSourceUpdateMode.OnPropertyChanged );
		}

		private void InitializeComponent( )
		{
			this.mOtherOptions = new System.Windows.Forms.Panel();
			this.mMergeReportTopics = new System.Windows.Forms.CheckBox();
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
			this.mOtherOptions.Controls.Add(this.mMergeReportTopics);
			this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherOptions.Location = new System.Drawing.Point(3, 244);
			this.mOtherOptions.Name = "mOtherOptions";
			this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
			this.mOtherOptions.Size = new System.Drawing.Size(634, 28);
			this.mOtherOptions.TabIndex = 58;
			// 
			// mMergeReportTopics
			// 
			this.mMergeReportTopics.AutoSize = true;
			this.mMergeReportTopics.Location = new System.Drawing.Point(7, 7);
			this.mMergeReportTopics.Name = "mMergeReportTopics";
			this.mMergeReportTopics.Size = new System.Drawing.Size(279, 17);
			this.mMergeReportTopics.TabIndex = 13;
			this.mMergeReportTopics.Text = "Merge all reports into a single topic (omit page breaks)";
			this.mMergeReportTopics.UseVisualStyleBackColor = true;
			this.mMergeReportTopics.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mOtherHeading
			// 
			this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherHeading.Heading = "Other Options";
			this.mOtherHeading.Location = new System.Drawing.Point(3, 220);
			this.mOtherHeading.Name = "mOtherHeading";
			this.mOtherHeading.Size = new System.Drawing.Size(634, 24);
			this.mOtherHeading.TabIndex = 56;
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
			this.mSummaryLayout.TabIndex = 55;
			// 
			// mSummaryHeading
			// 
			this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mSummaryHeading.Heading = "Options for Summary of Reports";
			this.mSummaryHeading.Location = new System.Drawing.Point(3, 104);
			this.mSummaryHeading.Name = "mSummaryHeading";
			this.mSummaryHeading.Size = new System.Drawing.Size(634, 24);
			this.mSummaryHeading.TabIndex = 60;
			// 
			// mTopicLayout
			// 
			this.mTopicLayout.AdvancedDialogCaption = "Advanced Report Options";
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
			this.mTopicLayout.TabIndex = 59;
			// 
			// mTopicHeading
			// 
			this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTopicHeading.Heading = "Options for each Access Report";
			this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
			this.mTopicHeading.Name = "mTopicHeading";
			this.mTopicHeading.Size = new System.Drawing.Size(634, 24);
			this.mTopicHeading.TabIndex = 61;
			// 
			// ReportOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mOtherOptions);
			this.Controls.Add(this.mOtherHeading);
			this.Controls.Add(this.mSummaryLayout);
			this.Controls.Add(this.mSummaryHeading);
			this.Controls.Add(this.mTopicLayout);
			this.Controls.Add(this.mTopicHeading);
			this.Name = "ReportOptionsControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(640, 461);
			this.mOtherOptions.ResumeLayout(false);
			this.mOtherOptions.PerformLayout();
			this.ResumeLayout(false);

		}
		
		private void OnOptionClick( object sender, EventArgs e )
		{
			OnOptionChanged( sender );
		}

		private CheckBox mMergeReportTopics;
		private LayoutControl mSummaryLayout;
		private LayoutControl mTopicLayout;
		private OptionGroupControl mSummaryHeading;
		private OptionGroupControl mTopicHeading;
		private Panel mOtherOptions;
		private OptionGroupControl mOtherHeading;

		/// <summary>
		/// Passes the clicked control through as sender with empty arguments.
		/// </summary>
		private void OnOptionChanged( object sender )
		{
			if ( OptionChanged != null )
				OptionChanged( sender, new EventArgs( ) );
		}

		#endregion
	}
}
