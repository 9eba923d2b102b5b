using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Object representing a database report.
    /// </summary>
    public class DatabaseReport : IDescribable
    {
        #region Class Variables

        private DocBookFragment mDescription;
        private List<DatabaseParameter> mParameters;
        private List<ItemReference> mReferences;
        private Boolean mExclude;
        private String mName;
        private String mRecordSource;
        private String mCaption;
        private DocBookFragment mRemarks;
        private String mTitle;
        private DocBookFragmentMap mUserDefinedComments;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        public String Name
        {
            get { return this.mName; }
            set { this.mName = value; }
        }

        /// <summary>
        /// Gets the globally unique name of the report.
        /// </summary>
        public String GlobalName
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Gets or sets a collection of references to related SQL views.
        /// </summary>
        public List<ItemReference> References
        {
            get { return this.mReferences; }
            set { this.mReferences = value; }
        }

        /// <summary>
        /// Gets or sets the Record Source property of the report, typically the SQL code used
        /// to populate the report with data.
        /// </summary>
        public String RecordSource
        {
            get { return this.mRecordSource; }
            set { this.mRecordSource = value; }
        }

        /// <summary>
        /// Gets or sets the Caption property of the report, usually the text which appears in the
        /// title bar of the report window.
        /// </summary>
        public String Caption
        {
            get { return this.mCaption; }
            set { this.mCaption = value; }
        }

        /// <summary>
        /// Gets or sets the topic title which overrides the default title.
        /// </summary>
        /// <value>The topic title, or null if the default title should be used.</value>
        public String Title
        {
            get
            {
                // Without an explicit title, the title is formatted from the "Reports" item type
                // and the report name.
                if (mTitle == null)
                {
                    return Content.FormatItemTitle("Reports", this.Name);
                }
                else
                {
                    return mTitle;
                }
            }

            set { this.mTitle = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the topics for this report should be 
        /// excluded from the final documentation.
        /// </summary>
        /// <value><c>true</c> to exclude the topic; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public Boolean Exclude
        {
            get { return this.mExclude; }
            set { this.mExclude = value; }
        }

        /// <summary>
        /// Gets or sets comments information not normally collected by the collector engines.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseReport"/> class.
        /// </summary>
        public DatabaseReport()
        {
            // Collections and fragments start non-null so that callers can add to them and read
            // them without checks.
            mParameters = new List<DatabaseParameter>();
            mReferences = new List<ItemReference>();
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseReport"/> class with the
        /// specified initial values.
        /// </summary>
        /// <param name="name">The name of the report markup.</param>
        public DatabaseReport(String name)
            : this()
        {
            mName = name;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets the description of the report.
        /// </summary>
        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// Gets or sets remarks about the report.
        /// </summary>
        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

        /// <summary>
        /// Gets or sets a list of parameters used by the report and their descriptions.
        /// </summary>
        [XmlElement(typeof(DatabaseParameter), ElementName = "Parameter")]
        public List<DatabaseParameter> Parameters
        {
            get { return mParameters; }
            set { mParameters = value; }
        }

        /// <summary>
        /// Converts a list of DatabaseMarkup objects to a dictionary.
        /// </summary>
        /// <param name="reports">The list of the markup which should be converted.</param>
        /// <returns>The converted dictionary.</returns>
        public static Dictionary<String, DatabaseReport> ListToDictionary(List<DatabaseReport> reports)
        {
            // A null list throws; an empty list gives an empty dictionary.
            if (reports == null)
            {
                throw new ArgumentNullException("reports");
            }

            Dictionary<String, DatabaseReport> dict = new Dictionary<string, DatabaseReport>();

            foreach (DatabaseReport reportInst in reports)
            {
                // Reports are keyed by Name; a duplicate name throws ArgumentException, and a null
                // name throws ArgumentNullException.
                dict.Add(reportInst.Name, reportInst);
            }

            return dict;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public IDescribable Clone()
        {
            // A shallow copy: the Parameters and References lists, along with the fragments, are
            // shared with the original, so adding to the clone's lists also changes the original.
            return MemberwiseClone() as IDescribable;
        }

        #endregion
    }
}
