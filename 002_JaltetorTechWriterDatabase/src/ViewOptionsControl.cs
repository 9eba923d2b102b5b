/*
 * Edits the view options of the first DatabaseReferenceSettings in a project's output settings.
 * Bind gives the two layout editors the view layout properties and their defaults, and binds the
 * two check boxes to the settings. Clicking either check box raises OptionChanged. Unbind drops
 * the settings reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    public class ViewOptionsControl : UserControl, IOptionsControl
    {
        private DatabaseReferenceSettings mSettings;

        private IContainer components;
        private Panel mOtherOptions;
        private CheckBox mMergeViewTopics;
        private CheckBox mSortViewColumns;
        private OptionGroupControl mOtherHeading;
        private LayoutControl mSummaryLayout;
        private OptionGroupControl mSummaryHeading;
        private LayoutControl mTopicLayout;
        private OptionGroupControl mTopicHeading;

        #region Events
        public event EventHandler<EventArgs> OptionChanged;
        #endregion

        #region Properties
        public string Heading
        {
            get { return "Views"; }
        }

        public int Level
        {
            get { return 1; }
        }
        #endregion

        #region Constructors and Destructors
        public ViewOptionsControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
      
        }
        #endregion
        #region Methods
        public void Bind(Project project)
        {
       
            // Stops at the first output setting that is a DatabaseReferenceSettings.
            foreach (object o in project.GetOutputSettings())
            {
                mSettings = o as DatabaseReferenceSettings;
                if (mSettings != null)
                    break;
            }
            {
                OrderedDictionary<string, LayoutProperty> layoutProperties = DatabaseLayoutFactory.GetViewLayoutProperties();
                
                // Both layout editors receive the current settings, the available properties and
                // the factory defaults.
                mTopicLayout.Bind(mSettings.ViewLayoutSettings, layoutProperties, DatabaseLayoutFactory.GetDefaultViewSettings(), false,false);
                mSummaryLayout.Bind(mSettings.ViewSummaryLayoutSettings, DatabaseLayoutFactory.GetViewSummaryLayoutProperties(), DatabaseLayoutFactory.GetDefaultViewSummarySettings(), false,false);
                // The settings member is updated as soon as the Checked property changes.
                BindField(mSortViewColumns, "Checked", mSettings, "SortViewColumns");
                BindField(mMergeViewTopics, "Checked", mSettings, "MergeViewTopics");
            }               
        }

        /// <summary>
        /// Clearing first means a repeated Bind replaces the binding rather than adding a second
        /// one for the same property.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Only the reference is dropped, and the bindings already on the check boxes remain.
        /// </summary>
        public void Unbind()
        {
            mSettings = null;
        }

        /// <summary>
        /// Handles the Click event of both check boxes.
        /// </summary>
        private void OnOptionClick(object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(object sender)
        {
            // Copied to a local before the null check, so a concurrent unsubscribe cannot cause a
            // null call.
            EventHandler<EventArgs> handler = OptionChanged;
            if (handler != null)
            {
                handler(sender, new EventArgs()) ;
            }
        }
        #endregion

        #region Windows Form Designer generated code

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mMergeViewTopics = new System.Windows.Forms.CheckBox();
            this.mSortViewColumns = new System.Windows.Forms.CheckBox();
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
            this.mOtherOptions.Controls.Add(this.mMergeViewTopics);
            this.mOtherOptions.Controls.Add(this.mSortViewColumns);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(3, 244);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(634, 53);
            this.mOtherOptions.TabIndex = 37;
            // 
            // mMergeViewTopics
            // 
            this.mMergeViewTopics.AutoSize = true;
            this.mMergeViewTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeViewTopics.Name = "mMergeViewTopics";
            this.mMergeViewTopics.Size = new System.Drawing.Size(274, 17);
            this.mMergeViewTopics.TabIndex = 13;
            this.mMergeViewTopics.Text = "Merge all views into a single topic (omit page breaks)";
            this.mMergeViewTopics.UseVisualStyleBackColor = true;
            this.mMergeViewTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mSortViewColumns
            // 
            this.mSortViewColumns.AutoSize = true;
            this.mSortViewColumns.Location = new System.Drawing.Point(7, 30);
            this.mSortViewColumns.Name = "mSortViewColumns";
            this.mSortViewColumns.Size = new System.Drawing.Size(116, 17);
            this.mSortViewColumns.TabIndex = 9;
            this.mSortViewColumns.Text = "Sort column listings";
            this.mSortViewColumns.UseVisualStyleBackColor = true;
            this.mSortViewColumns.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(3, 220);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(634, 24);
            this.mOtherHeading.TabIndex = 35;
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
            this.mSummaryLayout.TabIndex = 34;
            // 
            // mSummaryHeading
            // 
            this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryHeading.Heading = "Options for Summary of Views";
            this.mSummaryHeading.Location = new System.Drawing.Point(3, 104);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(634, 24);
            this.mSummaryHeading.TabIndex = 39;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced View Options";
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
            this.mTopicLayout.TabIndex = 38;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each View";
            this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(634, 24);
            this.mTopicHeading.TabIndex = 40;
            // 
            // ViewOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "ViewOptionsControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(640, 461);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
