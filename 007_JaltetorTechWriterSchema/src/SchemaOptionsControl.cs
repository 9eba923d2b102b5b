/*
 * Shows the XML Schema options of a schema reference. A layout editor covers each schema topic,
 * and two check boxes are bound to flags of the project's SchemaReferenceSettings. Bind wires the
 * controls to those settings so edits land there directly, and clicks raise OptionChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Options page for the XML Schema layout settings of a schema reference.
    /// </summary>
    public class SchemaOptionsControl : UserControl, IOptionsControl
    {
        private SchemaReferenceSettings mSettings;

        public SchemaOptionsControl()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "XML Schema"; }
        }

        public int Level
        {
            get { return 0; }
        }

        public void Unbind()
        {
            mSettings = null;
        }

        /// <summary>
        /// Uses the first SchemaReferenceSettings in the project's output settings. Without one,
        /// mSettings stays null and the layout Bind call dereferences it.
        /// </summary>
        public void Bind(Project project)
        {
            foreach (var setting in project.GetOutputSettings())
            {
                mSettings = setting as SchemaReferenceSettings;
                if (mSettings != null)
                    break;
            }

            mTopicLayout.Bind(mSettings.SchemaLayoutSettings, SchemaLayoutFactory.GetSchemaLayoutProperties(), SchemaLayoutFactory.GetDefaultSchemaSettings(), false, false);
            BindField(mIncludePrefixOnObjects, "Checked", mSettings, "IncludePrefixOnObjects");
            BindField(mApplyDefinitionStyles, "Checked", mSettings, "ApplyDefinitionStyles");
        }

        /// <summary>
        /// Clearing lets repeated Bind calls rebind without a duplicate-binding error; changes
        /// reach the settings as soon as Checked changes.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Raised after the check box has toggled, so the bound setting already holds the new
        /// value.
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
        private Jaltetor.TechWriter.Common.OptionGroupControl mOtherHeading;
        private System.Windows.Forms.Panel mOtherOptions;
        private System.Windows.Forms.CheckBox mIncludePrefixOnObjects;
        private System.Windows.Forms.CheckBox mApplyDefinitionStyles;

        /// <summary>
        /// Docking takes controls from the last added, so the reverse Add order stacks the heading
        /// first and mOtherOptions last.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
            this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mIncludePrefixOnObjects = new System.Windows.Forms.CheckBox();
            this.mApplyDefinitionStyles = new System.Windows.Forms.CheckBox();
            this.mOtherOptions.SuspendLayout();
            this.SuspendLayout();
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Schema";
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(637, 24);
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Schema Options";
            this.mTopicLayout.BackColor = System.Drawing.Color.Transparent;
            this.mTopicLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicLayout.IncludeLabel = "Include the following:";
            this.mTopicLayout.IsGrid = false;
            this.mTopicLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mTopicLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mTopicLayout.Name = "mTopicLayout";
            this.mTopicLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mTopicLayout.Size = new System.Drawing.Size(500, 92);
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(637, 24);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(637, 54);
            this.mIncludePrefixOnObjects.AutoSize = true;
            this.mIncludePrefixOnObjects.Location = new System.Drawing.Point(7, 7);
            this.mIncludePrefixOnObjects.Name = "mIncludePrefixOnObjects";
            this.mIncludePrefixOnObjects.Text = "Include namespace prefixes in the names of schema objects";
            this.mIncludePrefixOnObjects.UseVisualStyleBackColor = true;
            this.mIncludePrefixOnObjects.Click += new System.EventHandler(this.OnOptionClick);
            this.mOtherOptions.Controls.Add(this.mIncludePrefixOnObjects);
            this.mApplyDefinitionStyles.AutoSize = true;
            this.mApplyDefinitionStyles.Location = new System.Drawing.Point(7, 30);
            this.mApplyDefinitionStyles.Name = "mApplyDefinitionStyles";
            this.mApplyDefinitionStyles.Text = "Apply syntax styles to definitions";
            this.mApplyDefinitionStyles.UseVisualStyleBackColor = true;
            this.mApplyDefinitionStyles.Click += new System.EventHandler(this.OnOptionClick);
            this.mOtherOptions.Controls.Add(this.mApplyDefinitionStyles);
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SchemaOptionsControl";
            this.Size = new System.Drawing.Size(637, 446);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
