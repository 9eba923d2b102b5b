/*
 * Top-level "Web Service" options page, at level 0 of the options tree. Bind finds the project's
 * WebServiceReferenceSettings, gives its overview layout settings to the LayoutControl together
 * with the factory's property catalog and defaults, and binds the namespace-prefix checkbox
 * two-way. A user click on that checkbox raises OptionChanged. All four child controls dock to the
 * top, and the one added last docks highest, so the overview heading comes first and the Other
 * Options panel last.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService 
{
	/// <summary>
	/// Controls settings for the webservice generator.
	/// </summary>
	public class WebServiceOptionsControl : UserControl, IOptionsControl
	{
        #region Private Variables
        /// <summary>
        /// Settings found by Bind; it feeds both the layout control and the prefix checkbox
        /// binding.
        /// </summary>
        private WebServiceReferenceSettings mSettings;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox mIncludePrefixOnObjects;
        private System.Windows.Forms.Panel mOtherPanel;
        private OptionGroupControl mOtherHeading;
        private LayoutControl mOverviewLayout;
        private OptionGroupControl mTopicHeading;
        #endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public WebServiceOptionsControl()
		{
            InitializeComponent();
		}
		#endregion

        #region Public Events
        /// <summary>
        /// Indicates that an option has been changed.
        /// </summary>
        public event System.EventHandler<System.EventArgs> OptionChanged;
        #endregion

        #region Public Properities
        /// <summary>
        /// Gets the heading to use for this option control.
        /// </summary>
        public string Heading
        {
            get { return "Web Service"; }
        }

        /// <summary>
        /// Indicates the level of this control in the options tree.
        /// </summary>
        public int Level
        {
            get { return 0; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Unbind.
        /// </summary>
        public void Unbind()
        {
            // blow away references
            mSettings = null;
        }

        /// <summary>
        /// Bind.
        /// </summary>
        public void Bind(Project project)
        {
            // locate the project webservice output
            foreach (object setting in project.GetOutputSettings())
            {
                // This takes the concrete WebServiceReferenceSettings class, not an interface, and
                // keeps the first match among the output settings.
                mSettings = setting as WebServiceReferenceSettings;
                if (mSettings != null)
                {
                    break;
                }
            }

            // Catalog of the layout properties that the overview layout can offer.
            OrderedDictionary<string, LayoutProperty> layout = WebServiceLayoutFactory.GetWebServiceLayoutProperties();
            // The layout control gets the stored overview layout settings, the property catalog
            // and the factory default settings, so it can show and edit them.
            mOverviewLayout.Bind(mSettings.WebServiceLayoutSettings, layout, WebServiceLayoutFactory.GetDefaultWebServiceSettings(), false, false);
            BindField(mIncludePrefixOnObjects, "Checked", mSettings, "IncludePrefixOnObjects");
        }

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first keeps a repeated Bind from adding a second binding to the same
            // Checked property.
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Fires the OptionChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnOptionClick(object sender, System.EventArgs e)
        {
            this.OnOptionChanged(sender);
        }

        /// <summary>
        /// Fires the OptionChanged event.
        /// </summary>
        private void OnOptionChanged(object sender)
        {
            // Raised only when at least one handler is attached, since the event is null
            // otherwise.
            if (this.OptionChanged != null)
            {
                this.OptionChanged(sender, new System.EventArgs());
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            this.mIncludePrefixOnObjects = new System.Windows.Forms.CheckBox();
            this.mOtherPanel = new System.Windows.Forms.Panel();
            this.mOtherHeading = new OptionGroupControl();
            this.mOverviewLayout = new LayoutControl();
            this.mTopicHeading = new OptionGroupControl();
            this.mOtherPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mIncludePrefixOnObjects
            // 
            this.mIncludePrefixOnObjects.AutoSize = true;
            this.mIncludePrefixOnObjects.Location = new System.Drawing.Point(3, 6);
            this.mIncludePrefixOnObjects.Name = "mIncludePrefixOnObjects";
            this.mIncludePrefixOnObjects.Size = new System.Drawing.Size(284, 17);
            this.mIncludePrefixOnObjects.TabIndex = 4;
            this.mIncludePrefixOnObjects.Text = "Generate schema object names with namespace prefix";
            this.mIncludePrefixOnObjects.UseVisualStyleBackColor = true;
            this.mIncludePrefixOnObjects.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOtherPanel
            // 
            this.mOtherPanel.Controls.Add(this.mIncludePrefixOnObjects);
            this.mOtherPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherPanel.Location = new System.Drawing.Point(0, 125);
            this.mOtherPanel.Name = "mOtherPanel";
            this.mOtherPanel.Size = new System.Drawing.Size(630, 50);
            this.mOtherPanel.TabIndex = 64;
            // 
            // mOtherHeading
            // 
            this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOtherHeading.Heading = "Other Options";
            this.mOtherHeading.Location = new System.Drawing.Point(0, 101);
            this.mOtherHeading.Name = "mOtherHeading";
            this.mOtherHeading.Size = new System.Drawing.Size(630, 24);
            this.mOtherHeading.TabIndex = 66;
            // 
            // mOverviewLayout
            // 
            this.mOverviewLayout.AdvancedDialogCaption = "Advanced Web Service Overview Options";
            this.mOverviewLayout.BackColor = System.Drawing.Color.Transparent;
            this.mOverviewLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mOverviewLayout.IncludeLabel = "Include the following:";
            this.mOverviewLayout.IsGrid = false;
            this.mOverviewLayout.Location = new System.Drawing.Point(0, 24);
            this.mOverviewLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mOverviewLayout.MaximumSize = new System.Drawing.Size(500, 200);
            this.mOverviewLayout.Name = "mOverviewLayout";
            this.mOverviewLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
            this.mOverviewLayout.Size = new System.Drawing.Size(500, 77);
            this.mOverviewLayout.TabIndex = 63;
            // 
            // mTopicHeading
            // 
            this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopicHeading.Heading = "Web Service Overview Options";
            this.mTopicHeading.Location = new System.Drawing.Point(0, 0);
            this.mTopicHeading.Name = "mTopicHeading";
            this.mTopicHeading.Size = new System.Drawing.Size(630, 24);
            this.mTopicHeading.TabIndex = 65;
            // 
            // WebServiceOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherPanel);
            this.Controls.Add(this.mOtherHeading);
            this.Controls.Add(this.mOverviewLayout);
            this.Controls.Add(this.mTopicHeading);
            this.Name = "WebServiceOptionsControl";
            this.Size = new System.Drawing.Size(630, 446);
            this.mOtherPanel.ResumeLayout(false);
            this.mOtherPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
