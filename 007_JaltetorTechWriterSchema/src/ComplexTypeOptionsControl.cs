/*
 * Presents the complex-type options page: two layout editors, one for per-type topics and one for
 * the summary, plus three checkboxes bound to the project's schema reference settings. Bind has to
 * run before the page is used. It finds the settings object, hands each LayoutControl its settings
 * list, property catalog and defaults, and wires each checkbox by data binding. Clicks on the
 * checkboxes, which are wired in the designer, are raised again as OptionChanged so a host can
 * react. Unbind only drops the settings reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    public partial class ComplexTypeOptionsControl : UserControl, IOptionsControl
    {
        /// <summary>
        /// Set by Bind from the project's output settings and cleared by Unbind.
        /// </summary>
        private SchemaReferenceSettings mSettings;

        public ComplexTypeOptionsControl()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> OptionChanged;

        #region Public Properties

        public string Heading
        {
            get { return "Complex Types"; }
        }

        public int Level
        {
            get { return 1; }
        }

        #endregion

        #region Public Methods

        public void Unbind()
        {
            mSettings = null;
        }

        public void Bind(Project project)
        {
            // Keeps the first output setting that is a SchemaReferenceSettings; the break stops a
            // later, non-matching item from resetting mSettings to null.
            foreach (var setting in project.GetOutputSettings())
            {
                mSettings = setting as SchemaReferenceSettings;
                if (mSettings != null)
                    break;
            }

            OrderedDictionary<string, LayoutProperty> properties = SchemaLayoutFactory.GetComplexTypeLayoutProperties();

            // Per-type topics use the complex-type property catalog and defaults, and the summary
            // uses the summary ones; each is paired with the matching settings list.
            mTopicLayout.Bind(mSettings.ComplexTypeLayoutSettings, properties, SchemaLayoutFactory.GetDefaultComplexTypeSettings(), false, false);
            mSummaryLayout.Bind(mSettings.ComplexTypeSummaryLayoutSettings, SchemaLayoutFactory.GetComplexTypeSummaryLayoutProperties(), SchemaLayoutFactory.GetDefaultComplexTypeSummarySettings(), false, false);
            // The binding goes through string member names, so a renamed settings property shows
            // up only at run time.
            BindField(mMergeComplexTypeTopics, "Checked", mSettings, "MergeComplexTypeTopics");
            BindField(mSortNonSequencedContents, "Checked", mSettings, "SortNonSequencedContents");
            BindField(mOmitContentModelCompositor, "Checked", mSettings, "OmitComplexTypeCompositors");
        }

        #endregion

        #region Private Members

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run more than once, because WinForms rejects a second
            // binding to the same control property.
            control.DataBindings.Clear();
            // OnPropertyChanged writes the checkbox value to the settings as soon as it changes,
            // not when the control validates.
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void OnOptionClick(object sender, EventArgs e)
        {
            // The sender is passed on, so handlers can tell which checkbox was clicked.
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(object sender)
        {
            // With no subscribers the event is null, and skipping the call avoids a
            // NullReferenceException.
            if (OptionChanged != null)
            {
                OptionChanged(sender, new EventArgs());
            }
        }

        #endregion


    }
}
