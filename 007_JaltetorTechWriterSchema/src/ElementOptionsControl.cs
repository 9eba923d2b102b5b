/*
 * Shows the Elements options of a schema reference. Two layout editors cover element topics and
 * the element summary, and four check boxes are bound to flags of the project's
 * SchemaReferenceSettings. Bind ties every control to those settings, so edits land there
 * directly, and each check-box click also raises OptionChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Options page for the Elements layout settings of a schema reference.
    /// </summary>
    public class ElementOptionsControl : UserControl, IOptionsControl
    {
        /// <summary>
        /// The first SchemaReferenceSettings found by Bind; null before Bind and after Unbind.
        /// </summary>
        private SchemaReferenceSettings mSettings;

        public ElementOptionsControl()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "Elements"; }
        }

        public int Level
        {
            get { return 1; }
        }

        /// <summary>
        /// Only drops the reference; the controls keep their data bindings until the next Bind
        /// clears them.
        /// </summary>
        public void Unbind()
        {
            mSettings = null;
        }

        /// <summary>
        /// Takes the first SchemaReferenceSettings among the project's output settings. If there is
        /// none, mSettings stays null and the layout Bind call below dereferences it.
        /// </summary>
        public void Bind(Project project)
        {
            foreach (var setting in project.GetOutputSettings())
            {
                mSettings = setting as SchemaReferenceSettings;
                if (mSettings != null)
                    break;
            }

            mTopicLayout.Bind(mSettings.ElementLayoutSettings, SchemaLayoutFactory.GetElementLayoutProperties(), SchemaLayoutFactory.GetDefaultElementSettings(), false, false);
            mSummaryLayout.Bind(mSettings.ElementSummaryLayoutSettings, SchemaLayoutFactory.GetElementSummaryLayoutProperties(), SchemaLayoutFactory.GetDefaultElementSummarySettings(), false, false);
            BindField(mMergeElementTopics, "Checked", mSettings, "MergeElementTopics");
            BindField(mOmitElementCompositors, "Checked", mSettings, "OmitElementCompositors");
            BindField(mIncludeNestedElements, "Checked", mSettings, "IncludeNestedElements");
            BindField(mGroupLocalElementsByParent, "Checked", mSettings, "GroupLocalElementsByParent");
        }

        /// <summary>
        /// Clearing first lets Bind run again on the same controls, since a second binding to the
        /// same property would throw. OnPropertyChanged writes each change to the settings
        /// immediately.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// CheckBox toggles Checked before raising Click, so the bound setting already holds the
        /// new value when listeners are told.
        /// </summary>
        private void OnOptionClick(object sender, EventArgs e)
        {
            if (OptionChanged != null)
            {
                OptionChanged(sender, new EventArgs());
            }
        }

        #region Component Designer generated code

        private Jaltetor.TechWriter.Common.OptionGroupControl mTopicHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mTopicLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mSummaryHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mSummaryLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mOtherHeading;
        private System.Windows.Forms.Panel mOtherOptions;
        private System.Windows.Forms.CheckBox mMergeElementTopics;
        private System.Windows.Forms.CheckBox mOmitElementCompositors;
        private System.Windows.Forms.CheckBox mIncludeNestedElements;
        private System.Windows.Forms.CheckBox mGroupLocalElementsByParent;

        /// <summary>
        /// Top-docked controls are laid out from the last one added, so adding them in reverse puts
        /// mTopicHeading at the top.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mSummaryHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mSummaryLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mMergeElementTopics = new System.Windows.Forms.CheckBox();
            this.mOmitElementCompositors = new System.Windows.Forms.CheckBox();
            this.mIncludeNestedElements = new System.Windows.Forms.CheckBox();
            this.mGroupLocalElementsByParent = new System.Windows.Forms.CheckBox();
            this.mOtherOptions.SuspendLayout();
            this.SuspendLayout();
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Element";
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(637, 24);
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Element Options";
            this.mTopicLayout.BackColor = System.Drawing.Color.Transparent;
            this.mTopicLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicLayout.IncludeLabel = "Include the following:";
            this.mTopicLayout.IsGrid = false;
            this.mTopicLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mTopicLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mTopicLayout.Name = "mTopicLayout";
            this.mTopicLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mTopicLayout.Size = new System.Drawing.Size(500, 92);
            this.mSummaryHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryHeading.Heading = "Options for Summary of Elements";
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(637, 24);
            this.mSummaryLayout.AdvancedDialogCaption = "Advanced Summary Options";
            this.mSummaryLayout.BackColor = System.Drawing.Color.Transparent;
            this.mSummaryLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSummaryLayout.IncludeLabel = "Include the following:";
            this.mSummaryLayout.IsGrid = false;
            this.mSummaryLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mSummaryLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mSummaryLayout.Name = "mSummaryLayout";
            this.mSummaryLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mSummaryLayout.Size = new System.Drawing.Size(500, 92);
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(637, 24);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(637, 100);
            this.mMergeElementTopics.AutoSize = true;
            this.mMergeElementTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeElementTopics.Name = "mMergeElementTopics";
            this.mMergeElementTopics.Text = "Merge all elements into a single topic (omit page breaks)";
            this.mMergeElementTopics.UseVisualStyleBackColor = true;
            this.mMergeElementTopics.Click += new System.EventHandler(this.OnOptionClick);
            this.mOtherOptions.Controls.Add(this.mMergeElementTopics);
            this.mOmitElementCompositors.AutoSize = true;
            this.mOmitElementCompositors.Location = new System.Drawing.Point(7, 30);
            this.mOmitElementCompositors.Name = "mOmitElementCompositors";
            this.mOmitElementCompositors.Text = "Omit compositors from content model";
            this.mOmitElementCompositors.UseVisualStyleBackColor = true;
            this.mOmitElementCompositors.Click += new System.EventHandler(this.OnOptionClick);
            this.mOtherOptions.Controls.Add(this.mOmitElementCompositors);
            this.mIncludeNestedElements.AutoSize = true;
            this.mIncludeNestedElements.Location = new System.Drawing.Point(7, 53);
            this.mIncludeNestedElements.Name = "mIncludeNestedElements";
            this.mIncludeNestedElements.Text = "Include nested (local) elements";
            this.mIncludeNestedElements.UseVisualStyleBackColor = true;
            this.mIncludeNestedElements.Click += new System.EventHandler(this.OnOptionClick);
            this.mOtherOptions.Controls.Add(this.mIncludeNestedElements);
            this.mGroupLocalElementsByParent.AutoSize = true;
            this.mGroupLocalElementsByParent.Location = new System.Drawing.Point(7, 76);
            this.mGroupLocalElementsByParent.Name = "mGroupLocalElementsByParent";
            this.mGroupLocalElementsByParent.Text = "Group local elements by their parent";
            this.mGroupLocalElementsByParent.UseVisualStyleBackColor = true;
            this.mGroupLocalElementsByParent.Click += new System.EventHandler(this.OnOptionClick);
            this.mOtherOptions.Controls.Add(this.mGroupLocalElementsByParent);
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ElementOptionsControl";
            this.Size = new System.Drawing.Size(637, 446);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
