using System;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Settings used to format database references.
    /// </summary>
    public class DatabaseReferenceSettings
    {
        #region Class Variables

        /// <summary>
        /// Every list starts empty rather than null, so a new instance or one deserialized without
        /// these elements can be enumerated at once; CreateDefaultSettings fills them with
        /// defaults.
        /// </summary>
        private List<LayoutSetting> mDatabaseLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mTableLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mViewLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mFunctionLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mProcedureLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mQueryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mFormLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mReportLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mMacroLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mModuleLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mTableSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mViewSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mFunctionSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mProcedureSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mQuerySummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mFormSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mReportSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mMacroSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mModuleSummaryLayoutSettings = new List<LayoutSetting>();

        /// <summary>
        /// All flags default to false, so nothing is merged or sorted unless set explicitly or
        /// loaded from saved settings.
        /// </summary>
        private Boolean mApplyDefinitionStyles;
        private Boolean mMergeFormTopics;
        private Boolean mMergeReportTopics;
        private Boolean mSortQueryColumns;
        private Boolean mMergeQueryTopics;
        private Boolean mMergeMacroTopics;
        private Boolean mMergeModuleTopics;
        private Boolean mSortTableColumns;
        private Boolean mSortViewColumns;
        private Boolean mMergeTableTopics;
        private Boolean mMergeViewTopics;
        private Boolean mMergeProcedureTopics;
        private Boolean mMergeFunctionTopics;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the layout settings for databases.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> DatabaseLayoutSettings
        {
            get { return mDatabaseLayoutSettings; }
            // The setter accepts any list, including null; later readers of these lists, such as
            // CloneList, enumerate them without a null check.
            set { mDatabaseLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for tables.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> TableLayoutSettings
        {
            get { return mTableLayoutSettings; }
            set { mTableLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for views.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ViewLayoutSettings
        {
            get { return mViewLayoutSettings; }
            set { mViewLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for functions.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> FunctionLayoutSettings
        {
            get { return mFunctionLayoutSettings; }
            set { mFunctionLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for procedures.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ProcedureLayoutSettings
        {
            get { return mProcedureLayoutSettings; }
            set { mProcedureLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for queries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> QueryLayoutSettings
        {
            get { return mQueryLayoutSettings; }
            set { mQueryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for forms.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> FormLayoutSettings
        {
            get { return mFormLayoutSettings; }
            set { mFormLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for reports.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ReportLayoutSettings
        {
            get { return mReportLayoutSettings; }
            set { mReportLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for macros.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> MacroLayoutSettings
        {
            get { return mMacroLayoutSettings; }
            set { mMacroLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for modules.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ModuleLayoutSettings
        {
            get { return mModuleLayoutSettings; }
            set { mModuleLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for table summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> TableSummaryLayoutSettings
        {
            get { return mTableSummaryLayoutSettings; }
            set { mTableSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for view summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ViewSummaryLayoutSettings
        {
            get { return mViewSummaryLayoutSettings; }
            set { mViewSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for function summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> FunctionSummaryLayoutSettings
        {
            get { return mFunctionSummaryLayoutSettings; }
            set { mFunctionSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for procedure summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ProcedureSummaryLayoutSettings
        {
            get { return mProcedureSummaryLayoutSettings; }
            set { mProcedureSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for query summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> QuerySummaryLayoutSettings
        {
            get { return mQuerySummaryLayoutSettings; }
            set { mQuerySummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for form summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> FormSummaryLayoutSettings
        {
            get { return mFormSummaryLayoutSettings; }
            set { mFormSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for report summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ReportSummaryLayoutSettings
        {
            get { return mReportSummaryLayoutSettings; }
            set { mReportSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for macro summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> MacroSummaryLayoutSettings
        {
            get { return mMacroSummaryLayoutSettings; }
            set { mMacroSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets the layout settings for module summaries.
        /// </summary>
        [XmlArrayItem(typeof(DatabaseLayoutSetting))]
        public List<LayoutSetting> ModuleSummaryLayoutSettings
        {
            get { return mModuleSummaryLayoutSettings; }
            set { mModuleSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether table columns are sorted alphabetically or left in their
        /// original order.
        /// </summary>
        public Boolean SortTableColumns
        {
            get { return mSortTableColumns; }
            set { mSortTableColumns = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether view columns are sorted or left in their original order.
        /// </summary>
        public Boolean SortViewColumns
        {
            get { return mSortViewColumns; }
            set { mSortViewColumns = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether table topics are merged.
        /// </summary>
        public Boolean MergeTableTopics
        {
            get { return mMergeTableTopics; }
            set { mMergeTableTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether view topics are merged.
        /// </summary>
        public Boolean MergeViewTopics
        {
            get { return mMergeViewTopics; }
            set { mMergeViewTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether procedure topics are merged.
        /// </summary>
        public Boolean MergeProcedureTopics
        {
            get { return mMergeProcedureTopics; }
            set { mMergeProcedureTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether function topics are merged.
        /// </summary>
        public Boolean MergeFunctionTopics
        {
            get { return mMergeFunctionTopics; }
            set { mMergeFunctionTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether definition styles are applied.
        /// </summary>
        public Boolean ApplyDefinitionStyles
        {
            get { return mApplyDefinitionStyles; }
            set { mApplyDefinitionStyles = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether form topics are merged.
        /// </summary>
        public Boolean MergeFormTopics
        {
            get { return mMergeFormTopics; }
            set { mMergeFormTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether report topics are merged.
        /// </summary>
        public Boolean MergeReportTopics
        {
            get { return mMergeReportTopics; }
            set { mMergeReportTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether query columns are sorted alphabetically or left in their
        /// original order.
        /// </summary>
        public Boolean SortQueryColumns
        {
            get { return mSortQueryColumns; }
            set { mSortQueryColumns = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether query topics are merged.
        /// </summary>
        public Boolean MergeQueryTopics
        {
            get { return mMergeQueryTopics; }
            set { mMergeQueryTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether macro topics are merged.
        /// </summary>
        public Boolean MergeMacroTopics
        {
            get { return mMergeMacroTopics; }
            set { mMergeMacroTopics = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether module topics are merged.
        /// </summary>
        public Boolean MergeModuleTopics
        {
            get { return mMergeModuleTopics; }
            set { mMergeModuleTopics = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Maps an item type name to its merge flag. The match is exact and case-sensitive, so
        /// "tables" or "Table" fall through and report false.
        /// </summary>
        public Boolean AreTopicsMerged(String itemType)
        {
            switch (itemType)
            {
                case "Tables": return this.MergeTableTopics;
                case "Views": return this.MergeViewTopics;
                case "Functions": return this.MergeFunctionTopics;
                case "Procedures": return this.MergeProcedureTopics;
                case "Queries": return this.MergeQueryTopics;
                case "Forms": return this.MergeFormTopics;
                case "Reports": return this.MergeReportTopics;
                case "Macros": return this.MergeMacroTopics;
                case "Modules": return this.MergeModuleTopics;
            }

            // Unknown item types, such as "Databases", are never merged.
            return false;
        }

        /// <summary>
        /// Creates default settings.
        /// </summary>
        /// <returns>The default settings instance.</returns>
        public static DatabaseReferenceSettings CreateDefaultSettings()
        {
            // Each default list is cloned, so editing the returned settings never changes the
            // factory's own default layouts.
            return new DatabaseReferenceSettings
            {
                DatabaseLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultDatabaseSettings()),

                TableLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultTableSettings()),

                ViewLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultViewSettings()),

                FunctionLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultFunctionSettings()),

                ProcedureLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultProcedureSettings()),

                QueryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultQuerySettings()),

                FormLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultFormSettings()),

                ReportLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultReportSettings()),

                MacroLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultMacroSettings()),

                ModuleLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultModuleSettings()),

                TableSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultTableSummarySettings()),

                ViewSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultViewSummarySettings()),

                FunctionSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultFunctionSummarySettings()),

                ProcedureSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultProcedureSummarySettings()),

                QuerySummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultQuerySummarySettings()),

                FormSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultFormSummarySettings()),

                ReportSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultReportSummarySettings()),

                MacroSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultMacroSummarySettings()),

                ModuleSummaryLayoutSettings = CloneList(
                    DatabaseLayoutFactory.GetDefaultModuleSummarySettings())
            };
        }

        /// <summary>
        /// Copies item by item through LayoutSetting.Clone; a null list or a null item throws.
        /// </summary>
        private static List<LayoutSetting> CloneList(List<LayoutSetting> list)
        {
            List<LayoutSetting> clonedList = new List<LayoutSetting>();

            foreach(LayoutSetting item in list)
            {
                clonedList.Add(item.Clone());
            }

            return clonedList;
        }

        #endregion
    }
}
