/*
 * Options page headed "Macros" at level 1 that edits the macro-related parts of a project's
 * DatabaseReferenceSettings. Bind locates that settings object among the project's output
 * settings. It hands the macro topic and summary layout settings, with their property sets and
 * defaults from DatabaseLayoutFactory, to the two layout controls. It also data-binds the merge
 * checkbox to MergeMacroTopics. Clicking the checkbox raises OptionChanged, and Unbind forgets the
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Database
{
    public partial class MacroOptionsControl : UserControl, Jaltetor.TechWriter.Common.IOptionsControl
    {
        #region Fields

        /// <summary>
        /// Backing delegate for OptionChanged; null while there are no subscribers.
        /// </summary>
        private EventHandler<EventArgs> mOptionChanged;

        /// <summary>
        /// Assigned by Bind from the project's output settings and reset to null by Unbind.
        /// </summary>
        private DatabaseReferenceSettings mSettings;

        #endregion Fields

        #region Constructors

        public MacroOptionsControl()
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
            get { return "Macros"; }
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
            // The first DatabaseReferenceSettings ends the search. Without one, mSettings stays
            // null and the layout binding below throws NullReferenceException.
            foreach (Object setting in project.GetOutputSettings())
            {
                mSettings = setting as DatabaseReferenceSettings;
                if (mSettings != null)
                    break;
            }

            Jaltetor.TechWriter.Common.OrderedDictionary<String, Jaltetor.TechWriter.Common.LayoutProperty> properties = Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetMacroLayoutProperties();
            mTopicLayout.Bind(mSettings.MacroLayoutSettings, properties, Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetDefaultMacroSettings(), false, false);
            mSummaryLayout.Bind(mSettings.MacroSummaryLayoutSettings, Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetMacroSummaryLayoutProperties(), Jaltetor.TechWriter.Database.DatabaseLayoutFactory.GetDefaultMacroSummarySettings(), false, false);
            BindField(mMergeMacroTopics, "Checked", mSettings, "MergeMacroTopics");
        }

        #endregion Bind

        #region Unbind

        /// <summary>
        /// The layout controls and the checkbox keep their existing bindings; only this field is
        /// cleared.
        /// </summary>
        public void Unbind()
        {
            mSettings = null;
        }

        #endregion Unbind

        /// <summary>
        /// Clearing first lets Bind run repeatedly, because adding a second binding for the same
        /// property throws. OnPropertyChanged pushes each checkbox change straight into the
        /// settings.
        /// </summary>
        private void BindField(Control control, String property, Object source, String member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Attached by the designer to the Click event of the merge macros checkbox.
        /// </summary>
        private void OnOptionClick(Object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(Object sender)
        {
            // Raises OptionChanged only when handlers exist, forwarding the clicked control as
            // sender.
            if (mOptionChanged != null)
                mOptionChanged(sender, new EventArgs());
        }

        #endregion Methods
    }
}
