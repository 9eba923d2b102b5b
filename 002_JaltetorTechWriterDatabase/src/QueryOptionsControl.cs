/*
 * Shows the query documentation options of a database project. Bind picks the project's first
 * DatabaseReferenceSettings, hands its query-topic and query-summary layout settings to two layout
 * controls, and ties the sort and merge check boxes to that object's properties. Clicking either
 * check box raises OptionChanged with that check box as sender.
 */
using System;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Database
{
    public partial class QueryOptionsControl : UserControl, IOptionsControl
    {
        public QueryOptionsControl()
        {
            InitializeComponent();
        }

        #region Public Members

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "Queries"; }
        }

        public int Level
        {
            get { return 1; }
        }

        public void Bind(Project project)
        {
            // Uses the first output settings object that is a DatabaseReferenceSettings and skips
            // the rest.
            foreach (object settings in project.GetOutputSettings())
            {
                mSettings = settings as DatabaseReferenceSettings;
                if (mSettings != null)
                    break;
            }
            OrderedDictionary<string, LayoutProperty> dbProperties = DatabaseLayoutFactory.GetQueryLayoutProperties();
            mTopicLayout.Bind(mSettings.QueryLayoutSettings, dbProperties,
                DatabaseLayoutFactory.GetDefaultQuerySettings(), false, false);
            mSummaryLayout.Bind(mSettings.QuerySummaryLayoutSettings,
                DatabaseLayoutFactory.GetQuerySummaryLayoutProperties(),
                DatabaseLayoutFactory.GetDefaultQuerySummarySettings(), false, false);
            BindField(mSortQueryColumns, "Checked", mSettings, "SortQueryColumns"); 
            BindField(mMergeQueryTopics, "Checked", mSettings, "MergeQueryTopics"); 
        }

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run more than once, because adding a second binding for the
            // same property would throw.
            control.DataBindings.Clear();
            // OnPropertyChanged writes each toggle to the settings at once rather than when focus
            // leaves.
            control.DataBindings.Add(property, source, member, 
                false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public void Unbind()
        {
            mSettings = null;
        }
        #endregion

        #region Private Members

        private DatabaseReferenceSettings mSettings;
        
        /// <summary>
        /// Both check boxes' Click events are wired here in InitializeComponent.
        /// </summary>
        private void OnOptionClick(object sender, EventArgs e)
        {
            OnOptionChanged(sender);
        }

        private void OnOptionChanged(object sender)
        {
            if (OptionChanged != null)
                OptionChanged(sender, new EventArgs());
        }

        #endregion
    }
}
