/*
 * Shows eight checkboxes that choose what goes into element topics of the web service output. Bind
 * connects each checkbox two-way to the first IWebServiceReferenceSettings found among the
 * project's output settings, and a user click on any checkbox raises OptionChanged. Clear All and
 * Select All walk the control tree and set every checkbox, and the bindings then carry those
 * values into the settings. The first layout records the control's size and the button top, so
 * later resizes can move both buttons by the change in height.
 */
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.WebService
{
	/// <summary>
	/// Controls settings for webservice topics.
	/// </summary>
    public class ElementOptionsControl : UserControl, IOptionsControl
    {
        #region Private Variables
        // original size and button position, recorded on first layout
		private int mOriginalTabWidth;
		private int mOriginalTabHeight;
		/// <summary>
		/// Both buttons share this top, so Clear All and Select All stay level when moved.
		/// </summary>
		private int mOriginalButtonTop;

        /// <summary>
        /// Data source for every checkbox binding; it holds the first matching output setting found
        /// by Bind.
        /// </summary>
        private IWebServiceReferenceSettings mSettings;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox mIncludeElementComments;
        private System.Windows.Forms.CheckBox mIncludeElementType;
        private System.Windows.Forms.CheckBox mIncludeElementEnumerations;
        private System.Windows.Forms.CheckBox mIncludeElementRestrictions;
        private System.Windows.Forms.CheckBox mIncludeElementReferences;
        private System.Windows.Forms.CheckBox mIncludeElementRemarks;
        private System.Windows.Forms.CheckBox mIncludeElementExample;
        private System.Windows.Forms.CheckBox mMergeElementTopics;
        private System.Windows.Forms.Button mClearAllButton;
        private System.Windows.Forms.Button mSelectAllButton;
        private System.Windows.Forms.Label mFormattingLabel;
        private System.Windows.Forms.Label mIncludeLabel;
        #endregion

        #region Constructors
        /// <summary>
		/// Constructor.
		/// </summary>
		public ElementOptionsControl()
		{
            InitializeComponent();
            // A recorded width of zero means no Layout event has captured the original size yet,
            // so capture it now.
            if (mOriginalTabWidth == 0)
            {
                WebServiceOptionsTab_Layout(this, null);
            }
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
            get { return "Elements"; }
        }

        /// <summary>
        /// Indicates the level of this control in the options tree.
        /// </summary>
        public int Level
        {
            get { return 1; }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Called to perform ONLY HEIGHT resizing on the options tab (the width is taken care of through
        /// docking).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OptionsTab_Resize(object sender, System.EventArgs e)
        {
            // Nothing is moved until the original size has been recorded; otherwise the delta
            // would be measured from zero.
            if (mOriginalTabWidth != 0)
            {
                int currentHeight = this.Height;
                // For example, an original height of 476 and a current height of 576 give a delta
                // of 100, so both buttons move from 444 to 544.
                int heightDelta = currentHeight - mOriginalTabHeight;
                mClearAllButton.Top = mOriginalButtonTop + heightDelta;
                mSelectAllButton.Top = mOriginalButtonTop + heightDelta;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Bind.
        /// </summary>
        public void Bind(Project project)
        {
            // locate the project webservice output
            foreach (object setting in project.GetOutputSettings())
            {
                // Output settings of any other type give null here, so the loop keeps the first
                // object that implements the interface.
                mSettings = setting as IWebServiceReferenceSettings;
                if (mSettings != null)
                {
                    break;
                }
            }

            // other specific settings
            BindField(mIncludeElementComments, "Checked", mSettings, "IncludeElementComments");
            // All eight bindings use the same data source, so a Checked change on any box writes
            // straight to its matching property.
            BindField(mIncludeElementType, "Checked", mSettings, "IncludeElementType");
            BindField(mIncludeElementEnumerations, "Checked", mSettings, "IncludeElementEnumerations");
            BindField(mIncludeElementRestrictions, "Checked", mSettings, "IncludeElementRestrictions");
            BindField(mIncludeElementReferences, "Checked", mSettings, "IncludeElementReferences");
            BindField(mIncludeElementRemarks, "Checked", mSettings, "IncludeElementRemarks");
            BindField(mIncludeElementExample, "Checked", mSettings, "IncludeElementExample");
            BindField(mMergeElementTopics, "Checked", mSettings, "MergeElementTopics");
        }

        /// <summary>
        /// Bind a checkbox/textbox so it updates as the user changes the value.
        /// </summary>
        /// <param name="control">The control whose property should be bound.</param>
        /// <param name="property">The control property to bind.</param>
        /// <param name="source">The object to bind to.</param>
        /// <param name="member">The member on the object to bind to.</param>
        private void BindField(Control control, string property, object source, string member)
        {
            // Removing old bindings first lets Bind run again for another project; without this, a
            // second Bind would add a second binding to the same property, which WinForms rejects.
            control.DataBindings.Clear();
            // OnPropertyChanged writes to the source as soon as Checked changes, so the settings
            // never wait for validation or loss of focus.
            control.DataBindings.Add(property, source, member, false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Unbind.
        /// </summary>
        public void Unbind()
        {
            // blow away references
            mSettings = null;
        }

        /// <summary>
        /// Fires the OptionChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnOptionClick(object sender, System.EventArgs e)
        {
            // Only the checkboxes are wired to this handler; the two buttons have their own
            // handlers.
            this.OnOptionChanged(sender);
        }

        /// <summary>
        /// Fires the OptionChanged event.
        /// </summary>
        private void OnOptionChanged(object sender)
        {
            // The event is null when nothing has subscribed, so it is raised only when at least
            // one handler is attached.
            if (this.OptionChanged != null)
            {
                this.OptionChanged(sender, new System.EventArgs());
            }
        }

        /// <summary>
        /// Handles the webservice options layout event, which occurs so often that it's a bit silly to even use this
        /// event handler except that we need SOMETHING to compute the width with or we'll always get back an
        /// invalid 0 width from the control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void WebServiceOptionsTab_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            if (mOriginalTabWidth == 0)
            {
                // Runs once, because the width is nonzero after this; a control whose width really
                // is zero would be recorded again on the next layout.
                mOriginalTabWidth = this.Width;
                mOriginalTabHeight = this.Height;
                mOriginalButtonTop = mClearAllButton.Top;
            }
        }

        /// <summary>
        /// Clears all checkboxes on this form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void mClearAllButton_Click(object sender, System.EventArgs e)
        {
            // The walk starts at this control's own Controls, so every checkbox below it is
            // reached, however deeply nested.
            ProcessCheckboxes(this.Controls, false);
        }

        /// <summary>
        /// Sets all checkboxes on this form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void mSelectAllButton_Click(object sender, System.EventArgs e)
        {
            ProcessCheckboxes(this.Controls, true);
        }

        /// <summary>
        /// Sets the state of all nested or unnested checkboxes on a control collection.
        /// </summary>
        /// <param name="controls">The control collection.</param>
        /// <param name="state">The state of the checkbox.</param>
        private void ProcessCheckboxes(System.Windows.Forms.Control.ControlCollection controls, bool state)
        {
            // A checkbox is set and its own children are not visited; any other control with
            // children is searched recursively. For example, a checkbox inside a panel is reached
            // through the panel.
            foreach (Control control in controls)
            {
                CheckBox checkbox = control as CheckBox;
                if (checkbox != null)
                {
                    checkbox.Checked = state;
                }
                else if (control.Controls != null && control.Controls.Count > 0)
                {
                    ProcessCheckboxes(control.Controls, state);
                }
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
            // Components are released only on an explicit Dispose, not from a finalizer.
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
            this.mMergeElementTopics = new System.Windows.Forms.CheckBox();
            this.mIncludeElementExample = new System.Windows.Forms.CheckBox();
            this.mIncludeElementRemarks = new System.Windows.Forms.CheckBox();
            this.mIncludeElementReferences = new System.Windows.Forms.CheckBox();
            this.mIncludeElementRestrictions = new System.Windows.Forms.CheckBox();
            this.mIncludeElementEnumerations = new System.Windows.Forms.CheckBox();
            this.mIncludeElementType = new System.Windows.Forms.CheckBox();
            this.mIncludeElementComments = new System.Windows.Forms.CheckBox();
            this.mClearAllButton = new System.Windows.Forms.Button();
            this.mSelectAllButton = new System.Windows.Forms.Button();
            this.mFormattingLabel = new System.Windows.Forms.Label();
            this.mIncludeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mMergeElementTopics
            // 
            this.mMergeElementTopics.AutoSize = true;
            this.mMergeElementTopics.Location = new System.Drawing.Point(20, 162);
            this.mMergeElementTopics.Name = "mMergeElementTopics";
            this.mMergeElementTopics.Size = new System.Drawing.Size(289, 17);
            this.mMergeElementTopics.TabIndex = 10;
            this.mMergeElementTopics.Text = "Merge all elements into a single topic (omit page breaks)";
            this.mMergeElementTopics.UseVisualStyleBackColor = true;
            this.mMergeElementTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementExample
            // 
            this.mIncludeElementExample.AutoSize = true;
            this.mIncludeElementExample.Location = new System.Drawing.Point(20, 103);
            this.mIncludeElementExample.Name = "mIncludeElementExample";
            this.mIncludeElementExample.Size = new System.Drawing.Size(66, 17);
            this.mIncludeElementExample.TabIndex = 9;
            this.mIncludeElementExample.Text = "Example";
            this.mIncludeElementExample.UseVisualStyleBackColor = true;
            this.mIncludeElementExample.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementRemarks
            // 
            this.mIncludeElementRemarks.AutoSize = true;
            this.mIncludeElementRemarks.Location = new System.Drawing.Point(178, 57);
            this.mIncludeElementRemarks.Name = "mIncludeElementRemarks";
            this.mIncludeElementRemarks.Size = new System.Drawing.Size(68, 17);
            this.mIncludeElementRemarks.TabIndex = 3;
            this.mIncludeElementRemarks.Text = "Remarks";
            this.mIncludeElementRemarks.UseVisualStyleBackColor = true;
            this.mIncludeElementRemarks.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementReferences
            // 
            this.mIncludeElementReferences.AutoSize = true;
            this.mIncludeElementReferences.Location = new System.Drawing.Point(178, 34);
            this.mIncludeElementReferences.Name = "mIncludeElementReferences";
            this.mIncludeElementReferences.Size = new System.Drawing.Size(81, 17);
            this.mIncludeElementReferences.TabIndex = 2;
            this.mIncludeElementReferences.Text = "References";
            this.mIncludeElementReferences.UseVisualStyleBackColor = true;
            this.mIncludeElementReferences.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementRestrictions
            // 
            this.mIncludeElementRestrictions.AutoSize = true;
            this.mIncludeElementRestrictions.Location = new System.Drawing.Point(178, 80);
            this.mIncludeElementRestrictions.Name = "mIncludeElementRestrictions";
            this.mIncludeElementRestrictions.Size = new System.Drawing.Size(81, 17);
            this.mIncludeElementRestrictions.TabIndex = 5;
            this.mIncludeElementRestrictions.Text = "Restrictions";
            this.mIncludeElementRestrictions.UseVisualStyleBackColor = true;
            this.mIncludeElementRestrictions.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementEnumerations
            // 
            this.mIncludeElementEnumerations.AutoSize = true;
            this.mIncludeElementEnumerations.Location = new System.Drawing.Point(20, 80);
            this.mIncludeElementEnumerations.Name = "mIncludeElementEnumerations";
            this.mIncludeElementEnumerations.Size = new System.Drawing.Size(90, 17);
            this.mIncludeElementEnumerations.TabIndex = 4;
            this.mIncludeElementEnumerations.Text = "Enumerations";
            this.mIncludeElementEnumerations.UseVisualStyleBackColor = true;
            this.mIncludeElementEnumerations.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementType
            // 
            this.mIncludeElementType.AutoSize = true;
            this.mIncludeElementType.Location = new System.Drawing.Point(20, 57);
            this.mIncludeElementType.Name = "mIncludeElementType";
            this.mIncludeElementType.Size = new System.Drawing.Size(87, 17);
            this.mIncludeElementType.TabIndex = 1;
            this.mIncludeElementType.Text = "Element type";
            this.mIncludeElementType.UseVisualStyleBackColor = true;
            this.mIncludeElementType.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeElementComments
            // 
            this.mIncludeElementComments.AutoSize = true;
            this.mIncludeElementComments.Location = new System.Drawing.Point(20, 34);
            this.mIncludeElementComments.Name = "mIncludeElementComments";
            this.mIncludeElementComments.Size = new System.Drawing.Size(79, 17);
            this.mIncludeElementComments.TabIndex = 0;
            this.mIncludeElementComments.Text = "Description";
            this.mIncludeElementComments.UseVisualStyleBackColor = true;
            this.mIncludeElementComments.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mClearAllButton
            // 
            this.mClearAllButton.Location = new System.Drawing.Point(9, 444);
            this.mClearAllButton.Name = "mClearAllButton";
            this.mClearAllButton.Size = new System.Drawing.Size(75, 23);
            this.mClearAllButton.TabIndex = 7;
            this.mClearAllButton.Text = "Clear All";
            this.mClearAllButton.UseVisualStyleBackColor = true;
            this.mClearAllButton.Click += new System.EventHandler(this.mClearAllButton_Click);
            // 
            // mSelectAllButton
            // 
            this.mSelectAllButton.Location = new System.Drawing.Point(90, 444);
            this.mSelectAllButton.Name = "mSelectAllButton";
            this.mSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.mSelectAllButton.TabIndex = 8;
            this.mSelectAllButton.Text = "Select All";
            this.mSelectAllButton.UseVisualStyleBackColor = true;
            this.mSelectAllButton.Click += new System.EventHandler(this.mSelectAllButton_Click);
            // 
            // mFormattingLabel
            // 
            this.mFormattingLabel.AutoSize = true;
            this.mFormattingLabel.Location = new System.Drawing.Point(4, 138);
            this.mFormattingLabel.Name = "mFormattingLabel";
            this.mFormattingLabel.Size = new System.Drawing.Size(199, 13);
            this.mFormattingLabel.TabIndex = 17;
            this.mFormattingLabel.Text = "Other documentation generation options:";
            // 
            // mIncludeLabel
            // 
            this.mIncludeLabel.AutoSize = true;
            this.mIncludeLabel.Location = new System.Drawing.Point(5, 9);
            this.mIncludeLabel.Name = "mIncludeLabel";
            this.mIncludeLabel.Size = new System.Drawing.Size(207, 13);
            this.mIncludeLabel.TabIndex = 16;
            this.mIncludeLabel.Text = "Include the following on all Element topics:";
            // 
            // ElementOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mFormattingLabel);
            this.Controls.Add(this.mIncludeLabel);
            this.Controls.Add(this.mMergeElementTopics);
            this.Controls.Add(this.mSelectAllButton);
            this.Controls.Add(this.mIncludeElementExample);
            this.Controls.Add(this.mClearAllButton);
            this.Controls.Add(this.mIncludeElementRemarks);
            this.Controls.Add(this.mIncludeElementReferences);
            this.Controls.Add(this.mIncludeElementComments);
            this.Controls.Add(this.mIncludeElementRestrictions);
            this.Controls.Add(this.mIncludeElementType);
            this.Controls.Add(this.mIncludeElementEnumerations);
            this.Name = "ElementOptionsControl";
            this.Size = new System.Drawing.Size(630, 476);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
            this.Resize += new System.EventHandler(this.OptionsTab_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
