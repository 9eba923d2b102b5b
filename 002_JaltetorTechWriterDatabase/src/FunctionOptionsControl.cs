/*
 * Options page headed "Functions" at level 1 that edits the function-related parts of a project's
 * DatabaseReferenceSettings. Bind picks that settings object from the project's output settings.
 * It hands the function topic and summary layout settings, together with their property sets and
 * defaults from DatabaseLayoutFactory, to the two layout controls. It also data-binds the merge
 * checkbox to MergeFunctionTopics. A click on the checkbox raises OptionChanged, and Unbind drops
 * the stored settings reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Database
{
    public partial class FunctionOptionsControl : UserControl, Jaltetor.TechWriter.Common.IOptionsControl
    {
        #region Fields

        /// <summary>
        /// Backing delegate for OptionChanged; it is null while nothing is subscribed.
        /// </summary>
        private EventHandler<EventArgs> mOptionChanged;

        /// <summary>
        /// Set by Bind to the first DatabaseReferenceSettings found and cleared by Unbind.
        /// </summary>
        private DatabaseReferenceSettings mSettings;

        #endregion Fields

        #region Constructors

        public FunctionOptionsControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Events

        public event EventHandler<EventArgs> OptionChanged
        {
            add { mOptionChanged += value; }
            remove { mOptionChanged -= value; }
        }

        #endregion Events

        #region Properties

        #region Heading

        public String Heading
        {
            get { return "Functions"; }
        }

        #endregion Heading

        #region Level

        public Int32 Level
        {
            get { return 1; }
        }

        #endregion Level

        #endregion Properties

        #region Methods

        #region Bind

        public void Bind(Jaltetor.TechWriter.Common.Project project)
        {
            // The loop stops at the first DatabaseReferenceSettings. If none exists, mSettings
            // ends null and the calls below throw NullReferenceException, so Bind requires the
            // project to have one.
            foreach (Object setting in project.GetOutputSettings())
            {
                mSettings = setting as DatabaseReferenceSettings;
                if (mSettings != null)
                    break;
            }

            Jaltetor.TechWriter.Common.OrderedDictionary<String, Jaltetor.TechWriter.Common.LayoutProperty> properties = Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetFunctionLayoutProperties();
            mTopicLayout.Bind(mSettings.FunctionLayoutSettings, properties, Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetDefaultFunctionSettings(), false, false);
            mSummaryLayout.Bind(mSettings.FunctionSummaryLayoutSettings, Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetFunctionSummaryLayoutProperties(), Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetDefaultFunctionSummarySettings(), false, false);
            BindField(mMergeFunctionTopics, "Checked", mSettings, "MergeFunctionTopics");
        }

        /// <summary>
        /// Existing bindings are cleared first because DataBindings.Add throws when the same
        /// control property is bound twice, which would make a second Bind fail. OnPropertyChanged
        /// writes the checkbox value into the settings as soon as it changes.
        /// </summary>
        private void BindField(Control control, String property, Object source, String member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion Bind

        #region Unbind

        /// <summary>
        /// Only the reference is dropped here; the checkbox binding and the layout controls'
        /// bindings stay in place.
        /// </summary>
        public void Unbind()
        {
            mSettings = null;
        }

        #endregion Unbind

        /// <summary>
        /// The designer wires this handler to the merge checkbox's Click event.
        /// </summary>
        private void OnOptionClick(Object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(Object sender)
        {
            // The null check skips the raise when no listener is attached. The sender passed on is
            // the clicked control, not this page.
            if (mOptionChanged != null)
                mOptionChanged(sender, new EventArgs());
        }

        #endregion Methods
    }
}
