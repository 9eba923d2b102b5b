/*
 * Options page for simple types in the schema documentation settings. Bind finds the project's
 * SchemaReferenceSettings and connects two layout editors (per-type topic and summary) and the
 * merge-topics check box to it through WinForms data binding; Unbind drops that reference. A click
 * on the check box raises OptionChanged so the host can react. Heading and Level give the host the
 * page title and its nesting depth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Schema
{
    public class SimpleTypeOptionsControl : System.Windows.Forms.UserControl, IOptionsControl
    {
        /// <summary>
        /// Set by Bind and cleared by Unbind, so it is null while the page is not bound.
        /// </summary>
        SchemaReferenceSettings mSettings;

        public SimpleTypeOptionsControl()
        {
            InitializeComponent();
        }

        #region IOptionsControl Members

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "Simple Types"; }
        }

        public int Level
        {
            get { return 1; }
        }

        public void Unbind()
        {
            mSettings = null;
        }

        public void Bind(Project project)
        {


            //find our settings..
            object[] outputSettings = project.GetOutputSettings();

            // Keeps the first SchemaReferenceSettings among the output settings. The project must
            // contain one, because the calls below dereference mSettings without a check.
            foreach (object item in outputSettings)
            {
                mSettings = item as SchemaReferenceSettings;
                if (mSettings != null) break;
            }

            OrderedDictionary<string, LayoutProperty> options = SchemaLayoutFactory.GetSimpleTypeLayoutProperties();
             // Each layout editor gets the current settings, the list of available properties and
             // the defaults. The meaning of the two false flags is defined by LayoutControl.
             mTopicLayout.Bind(mSettings.SimpleTypeLayoutSettings,   
                 options,  
                 SchemaLayoutFactory.GetDefaultSimpleTypeSettings(), 
                 false, false);



            mSummaryLayout.Bind(mSettings.SimpleTypeSummaryLayoutSettings,
                SchemaLayoutFactory.GetSimpleTypeSummaryLayoutProperties(),
                SchemaLayoutFactory.GetDefaultSimpleTypeSummarySettings(),
                false, false);

            BindField(this.mMergeSimpleTypeTopics,"Checked", mSettings, "MergeSimpleTypeTopics");

               
        }

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run again on the same control. Adding a second binding for
            // the same property would otherwise make DataBindings.Add throw.
            control.DataBindings.Clear();
            // OnPropertyChanged pushes the checked state into the settings as soon as it changes,
            // without waiting for validation or focus loss.
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }
       


        #endregion

        /// <summary>
        /// Wired to the check box Click in InitializeComponent; the clicked control is passed on as
        /// the event sender.
        /// </summary>
        private void OnOptionClick(object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }
        private void OnOptionChanged(object sender)
        {
            if (OptionChanged != null)
            {
                OptionChanged(sender, new EventArgs());
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All six child controls are docked Top and added in reverse order, so on screen they
        /// stack from mTopicHeading at the top down to mOtherOptions.
        /// </summary>
        private System.Windows.Forms.Panel mOtherOptions;
        private System.Windows.Forms.CheckBox mMergeSimpleTypeTopics;
        private Jaltetor.TechWriter.Common.OptionGroupControl mOtherHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mSummaryLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mSummaryHeading;
        private Jaltetor.TechWriter.Common.LayoutControl mTopicLayout;
        private Jaltetor.TechWriter.Common.OptionGroupControl mTopicHeading;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is only created by the designer when needed, so it may be null here.
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mMergeSimpleTypeTopics = new System.Windows.Forms.CheckBox();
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
            this.mOtherOptions.Controls.Add(this.mMergeSimpleTypeTopics);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherOptions.Location = new System.Drawing.Point(0, 241);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
            this.mOtherOptions.Size = new System.Drawing.Size(637, 32);
            this.mOtherOptions.TabIndex = 58;
            // 
            // mMergeSimpleTypeTopics
            // 
            this.mMergeSimpleTypeTopics.AutoSize = true;
            this.mMergeSimpleTypeTopics.Location = new System.Drawing.Point(7, 7);
            this.mMergeSimpleTypeTopics.Name = "mMergeSimpleTypeTopics";
            this.mMergeSimpleTypeTopics.Size = new System.Drawing.Size(304, 17);
            this.mMergeSimpleTypeTopics.TabIndex = 13;
            this.mMergeSimpleTypeTopics.Text = "Merge all simple types into a single topic (omit page breaks)";
            this.mMergeSimpleTypeTopics.UseVisualStyleBackColor = true;
            this.mMergeSimpleTypeTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(0, 217);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(637, 24);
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
            this.mSummaryHeading.Heading = "Options for Summary of Simple Types";
            this.mSummaryHeading.Location = new System.Drawing.Point(0, 101);
            this.mSummaryHeading.Name = "mSummaryHeading";
            this.mSummaryHeading.Size = new System.Drawing.Size(637, 24);
            this.mSummaryHeading.TabIndex = 60;
            // 
            // mTopicLayout
            // 
            this.mTopicLayout.AdvancedDialogCaption = "Advanced Simple Type Options";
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
            this.mTopicLayout.TabIndex = 59;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Options for each Simple Type";
            this.mTopicHeading.Location = new System.Drawing.Point(0, 0);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(637, 24);
            this.mTopicHeading.TabIndex = 61;
            // 
            // SimpleTypeOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mSummaryLayout);
            this.Controls.Add(this.mSummaryHeading);
            this.Controls.Add(this.mTopicLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "SimpleTypeOptionsControl";
            this.Size = new System.Drawing.Size(637, 446);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
