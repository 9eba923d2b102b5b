/*
 * Options page for user-defined topics: Bind picks the project's document reference settings and
 * hands their topic layout settings, with the shared property catalog and default settings from
 * DocumentLayoutFactory, to the embedded layout editor. Unbind only drops the kept settings
 * reference. OptionChanged is raised whenever OnOptionClick or OnOptionChanged runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    public class TopicOptionsControl : UserControl, IOptionsControl
    {
        private IContainer components;
        private LayoutControl mTopicLayout;
        private OptionGroupControl mTopicHeading;
        private DocumentReferenceSettings mSettings;

        public TopicOptionsControl()
        {
            this.InitializeComponent();
        }

        #region IOptionsControl   Members

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "User-Defined Topics"; }
        }

        public int Level
        {
            get { return 0; }
        }

        public void Bind(Project project)
        {

            // Takes the first DocumentReferenceSettings among the output settings; later matches
            // are ignored.
            foreach (Object item in project.GetOutputSettings())
            {
                mSettings = item as DocumentReferenceSettings;
                if (mSettings != null)
                    break;
            }

            {
                OrderedDictionary<String, LayoutProperty> properties = DocumentLayoutFactory.GetTopicLayoutProperties();
                mTopicLayout.Bind(mSettings.TopicLayoutSettings, properties, DocumentLayoutFactory.GetDefaultTopicSettings(), false, false);
            }

        }

        public void Unbind()
        {
            mSettings = null;
        }
        #endregion

        private void BindField(Control control, String property, Object source, String member)
        {
            // Clearing first stops a repeated call from adding a second binding, and
            // OnPropertyChanged writes each edit back to the source at once.
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void OnOptionClick(Object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(Object sender)
        {
            if (this.OptionChanged != null)
                this.OptionChanged(sender, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both children dock to the top and docking starts from the last-added control, so the
        /// heading, added second, sits above the layout editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTopicLayout = new LayoutControl();
            this.mTopicHeading = new OptionGroupControl();
            this.SuspendLayout();
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Topic Options";
            this.mTopicLayout.BackColor = System.Drawing.Color.Transparent;
            this.mTopicLayout.Dock = DockStyle.Top;
            this.mTopicLayout.IncludeLabel = "Include the following:";
            this.mTopicLayout.IsGrid = false;
            this.mTopicLayout.Location = new System.Drawing.Point(3, 24);
            this.mTopicLayout.Margin = new Padding(0);
            this.mTopicLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mTopicLayout.Name = "mTopicLayout";
            this.mTopicLayout.Padding = new Padding(0, 18, 0, 0);
            this.mTopicLayout.Size = new System.Drawing.Size(500, 77);
            this.mTopicLayout.TabIndex = 32;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Topic";
            this.mTopicHeading.Location = new System.Drawing.Point(3, 0);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(746, 24);
            this.mTopicHeading.TabIndex = 33;
            // 
            // TopicOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "TopicOptionsControl";
            this.Padding = new Padding(3, 0, 3, 3);
            this.Size = new System.Drawing.Size(752, 708);
            this.ResumeLayout(false);
        }
    }
}
