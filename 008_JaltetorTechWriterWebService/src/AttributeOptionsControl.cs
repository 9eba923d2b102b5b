using System;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    public partial class AttributeOptionsControl : UserControl, IOptionsControl
    {
        /// <summary>
        /// Zero means the designer-time size has not been captured yet. It is set once and never
        /// reset.
        /// </summary>
        private int mOriginalTabWidth = 0;
        private int mOriginalTabHeight = 0;
        private int mOriginalButtonTop = 0;
        private IWebServiceReferenceSettings mSettings = null;

        public AttributeOptionsControl()
        {
            InitializeComponent();

            // Records the designer size at construction so the first Resize already has a baseline
            // to work from.
            if (mOriginalTabWidth == 0)
            {
                WebServiceOptionsTab_Layout(this, null);
            }
        }

        /// <summary>
        /// Occurs when an option value changes.
        /// </summary>
        public event EventHandler<EventArgs> OptionChanged;

        /// <summary>
        /// Gets the heading for this control.
        /// </summary>
        public string Heading { get { return "Attributes"; } }

        /// <summary>
        /// Gets the level of this control.
        /// </summary>
        public int Level { get { return 1; } }

        #region Layout and Sizing

        /// <summary>
        /// Invoked when the control is resized to scale the control as needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OptionsTab_Resize(object sender, EventArgs e)
        {
            // Resize events that arrive before the baseline is captured are ignored.
            if (mOriginalTabWidth != 0)
            {
                int scaleWidth = Width;
                // Only the growth in height is used, so both buttons keep their distance from the
                // bottom edge. For example, with a designer height of 476 and a button top of 444,
                // a height of 576 puts the buttons at 544.
                int scaleHeight = Height - mOriginalTabHeight;
                mClearAllButton.Top = mOriginalButtonTop + scaleHeight;
                mSelectAllButton.Top = mOriginalButtonTop + scaleHeight;
            }
        }

        #endregion
        #region Setting Binding Handling

        /// <summary>
        /// Binds the controls in this option tab to the settings in the specified project instance.
        /// </summary>
        /// <param name="project">The project containing the settings to bind to.</param>
        public void Bind(Project project)
        {
            // The cast throws if GetOutputSettings does not return an object array. The first
            // element that implements IWebServiceReferenceSettings is used.
            object[] outputSettings = project.GetOutputSettings();

            foreach (object settings in outputSettings)
            {
                mSettings = settings as IWebServiceReferenceSettings;
                if (mSettings != null) break;
            }

            // OnPropertyChanged bindings write to the settings as soon as a box is toggled, not
            // when focus leaves it.
            BindField(mIncludeAttributeComments, "Checked", mSettings, "IncludeAttributeComments");
            BindField(mIncludeAttributeType, "Checked", mSettings, "IncludeAttributeType");
            BindField(mIncludeAttributeDefault, "Checked", mSettings, "IncludeAttributeDefault");
            BindField(mIncludeAttributeRequired, "Checked", mSettings, "IncludeAttributeRequired");
            BindField(mIncludeAttributeEnumerations, "Checked", mSettings, "IncludeAttributeEnumerations");
            BindField(mIncludeAttributeRestrictions, "Checked", mSettings, "IncludeAttributeRestrictions");
            BindField(mIncludeAttributeReferences, "Checked", mSettings, "IncludeAttributeReferences");
            BindField(mIncludeAttributeRemarks, "Checked", mSettings, "IncludeAttributeRemarks");
            BindField(mOmitAttributeTopics, "Checked", mSettings, "OmitAttributeTopics");
            BindField(mMergeAttributeTopics, "Checked", mSettings, "MergeAttributeTopics");
        }

        /// <summary>
        /// Initializes data binding for a control.
        /// </summary>
        /// <param name="control">The control to be bound.  The 'clear' and 'add' command
        /// will be sent to the bindings for this control.</param>
        /// <param name="property">The property of the control to bind.</param>
        /// <param name="source">The source object to bind to.</param>
        /// <param name="member">The name of the data item on the data source to bind to.</param>
        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run again for another project, since adding a second
            // binding for the same property throws.
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Unbinds the controls in this option tab from a project.
        /// </summary>
        public void Unbind()
        {
 	        // Only the reference is dropped here. The controls stay bound to the old settings
 	        // until the next Bind clears them.
 	        mSettings = null;
        }

        #endregion

        /// <summary>
        /// Invoked when one of the options on this page is clicked to enable the Apply
        /// button on the options dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOptionClick(object sender, EventArgs e)
        {
            // Raised only from user clicks, because setting Checked in code does not fire Click.
            OnOptionChanged(sender);
        }

        /// <summary>
        /// Raises the OptionChanged event.
        /// </summary>
        /// <param name="sender">The sender that caused the event to be raised.</param>
        private void OnOptionChanged(object sender)
        {
            if (OptionChanged != null) OptionChanged(sender, new EventArgs());
        }

        private void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e)
        {
            // Captures the size only on the first layout pass, so later layouts do not move the
            // baseline.
            if (mOriginalTabWidth == 0)
            {
                mOriginalTabWidth = Width;
                mOriginalTabHeight = Height;
                mOriginalButtonTop = mClearAllButton.Top;
            }
        }

        private void mClearAllButton_Click(object sender, EventArgs e)
        {
            ProcessCheckboxes(Controls, false);
        }

        private void mSelectAllButton_Click(object sender, EventArgs e)
        {
            ProcessCheckboxes(Controls, true);
        }

        /// <summary>
        /// Recurses into containers only. A CheckBox is set directly and its children are not
        /// visited.
        /// </summary>
        private void ProcessCheckboxes(Control.ControlCollection controls, bool state)
        {
            CheckBox checkbox;

            foreach (Control control in controls)
            {
                checkbox = control as CheckBox;
                if (checkbox != null)
                {
                    // Setting Checked here raises no Click, so Select All and Clear All do not
                    // raise OptionChanged themselves.
                    checkbox.Checked = state;
                }
                else if (control.Controls != null && control.Controls.Count > 0)
                {
                    ProcessCheckboxes(control.Controls, state);
                }
            }
        }
    }
}
