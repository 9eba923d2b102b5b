/*
 * A Windows Forms options page that edits the module settings of a database reference output. The
 * constructor builds the child controls. Bind then takes the first DatabaseReferenceSettings from
 * the project's output settings and hooks the topic layout, the summary layout and the merge
 * checkbox to it. Bind therefore depends on the project holding such a settings object. Checkbox
 * edits are written straight into the settings, and each click raises OptionChanged so the host
 * can refresh its preview.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using System.Linq;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// User control that displays and edits options for database modules.
    /// </summary>
    public class ModuleOptionsControl : UserControl, IOptionsControl
    {
        private DatabaseReferenceSettings mSettings;
        private CheckBox mMergeModuleTopics;

        /// <summary>
        /// Creates the designer controls that Bind later attaches to settings, so construction must
        /// come before Bind.
        /// </summary>
        public ModuleOptionsControl()
        {
            InitializeComponent();
        }

        #region IOptionsControl Members

        /// <summary>
        /// Invoked if the user changes an option to regenerate the preview page.
        /// </summary>
        public event EventHandler<EventArgs> OptionChanged;

        /// <summary>
        /// Returns the name of the collapsible heading element for this user control.
        /// </summary>
        public string Heading
        {
            get { return "Modules"; }
        }

        /// <summary>
        /// Returns the level of the heading as children outputs should be nested underneath.
        /// </summary>
        public int Level
        {
            get { return 1; }
        }

        /// <summary>
        /// Binds this control to its settings object.
        /// </summary>
        /// <param name="project">The project currently being edited.</param>
        public void Bind(Project project)
        {
            // Get our settings object from the project.
            foreach (var item in project.GetOutputSettings())
            {
                // The as-cast gives null for other settings types, so the loop keeps looking. If
                // nothing matches, mSettings is still null when the layouts are bound.
                mSettings = item as DatabaseReferenceSettings;
                if (mSettings != null)
                    break;
            }

            // Add member layouts
            var memberProperties = DatabaseLayoutFactory.GetModuleLayoutProperties();
            // The two false flags are passed the same way to both layout controls.
            mTopicLayout.Bind(mSettings.ModuleLayoutSettings, memberProperties,
                DatabaseLayoutFactory.GetDefaultModuleSettings(),false, false);

            // Add member summary layouts
            mSummaryLayout.Bind(mSettings.ModuleSummaryLayoutSettings,
                DatabaseLayoutFactory.GetModuleSummaryLayoutProperties(),
                DatabaseLayoutFactory.GetDefaultModuleSummarySettings(),false, false);

            // Bind the other options controls.
            BindField(mMergeModuleTopics, "Checked", mSettings, "MergeModuleTopics");
        }

        /// <summary>
        /// Unbinds the settings of this user control.
        /// </summary>
        public void Unbind()
        {
            // Clear the settings member variable.
            mSettings = null;
        }

        #endregion IOptionsControl Members

        #region Private Methods

        /// <summary>
        /// Bind a user interface element to a settings object.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run again for another project. Adding a second binding to
            // "Checked" would otherwise throw.
            control.DataBindings.Clear();
            // OnPropertyChanged writes each change to the settings object at once. Because
            // CheckBox updates Checked before raising Click, the setting is already stored when
            // OnOptionClick fires.
            control.DataBindings.Add(property, source, member,
                false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Wired to the merge checkbox's Click event in InitializeComponent.
        /// </summary>
        private void OnOptionClick(object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(object sender)
        {
            // Checks for null because OptionChanged has no subscribers until the host attaches
            // one.
            if (OptionChanged != null)
                OptionChanged(sender, new EventArgs());
        }

        #endregion Private Methods

        #region Windows Forms Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether to dispose of all managed and unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check keeps this branch
            // from running.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These child controls are stacked with DockStyle.Top. Their order in the Controls
        /// collection sets their vertical order.
        /// </summary>
        private System.Windows.Forms.Panel mOtherOptions;
        private OptionGroupControl mOtherHeading;
        private LayoutControl mSummaryLayout;
        private OptionGroupControl mSummaryHeading;
        private LayoutControl mTopicLayout;
        private OptionGroupControl mTopicHeading;
        private System.ComponentModel.IContainer components;
        #region Windows Forms Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mMergeModuleTopics = new System.Windows.Forms.CheckBox();
            this.mOtherHeading = new OptionGroupControl();
            this.mSummaryLayout = new LayoutControl();
            this.mSummaryHeading = new OptionGroupControl();
            this.mTopicLayout = new LayoutControl();
            this.mTopicHeading = new OptionGroupControl();
            this.mOtherOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // mOtherOptions
            // 
            this.mOtherOptions.Controls.Add(this.mMergeModuleTopics);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(3, 244);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mOtherOptions.Size = new System.Drawing.Size(634, 28);
            this.mOtherOptions.TabIndex = 58;
            // 
            // mMergeModuleTopics
            // 
            this.mMergeModuleTopics.AutoSize = true;
            this.mMergeModuleTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeModuleTopics.Name = "mMergeModuleTopics";
            this.mMergeModuleTopics.Size = new System.Drawing.Size(286, 17);
            this.mMergeModuleTopics.TabIndex = 13;
            this.mMergeModuleTopics.Text = "Merge all modules into a single topic (omit page breaks)";
            this.mMergeModuleTopics.UseVisualStyleBackColor = true;
            this.mMergeModuleTopics.Click += new System.EventHandler(this.OnOptionClick);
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
            this.mSummaryHeading.Heading = "Options for Summary of Modules";
            this.mSummaryHeading.Location = new System.Drawing.Point(3, 104);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(634, 24);
            this.mSummaryHeading.TabIndex = 60;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Module Options";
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
            this.mTopicHeading.Heading = "Options for each Access Module";
            this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(634, 24);
            this.mTopicHeading.TabIndex = 61;
            // 
            // ModuleOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "ModuleOptionsControl";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Size = new System.Drawing.Size(640, 461);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
