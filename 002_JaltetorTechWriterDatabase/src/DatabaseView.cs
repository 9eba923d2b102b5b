using Jaltetor.TechWriter.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
    [Serializable()]
    public class DatabaseView : IDescribable
    {
        private string mName = null;
        private string mDescription = null;
        private string mDefinition;
        private List<DatabaseColumn> mColumns = null;
        private List<DatabaseTrigger> mTriggers = null;
        private bool mExclude = false;
        private List<string> mTables;

        /// <summary>
        /// Exclude is left out of the XML, so it is never saved and always reads false after
        /// loading.
        /// </summary>
        [XmlIgnore()]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }

        /// <summary>
        /// All three lists start empty so callers can add to them without null checks.
        /// </summary>
        public DatabaseView() 
        { 
            mColumns = new List<DatabaseColumn>(); 
            mTriggers = new List<DatabaseTrigger>();
            mTables = new List<string>();
        }

        public DatabaseView(string name) : this() { mName = name; }

        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        #region IDescribable Members

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public string Title
        {
            // Title is null when there is no name, otherwise the name prefixed with "View: ", e.g.
            // "View: Orders".
            get { return mName == null ? null : "View: " + mName; }
        }

        #endregion

        [XmlElement(ElementName = "Column", Type = typeof(DatabaseColumn))]
        public List<DatabaseColumn> Columns
        {
            get { return mColumns; }
            set { mColumns = value; }
        }

        [XmlElement(ElementName = "Trigger", Type = typeof(DatabaseTrigger))]
        public List<DatabaseTrigger> Triggers
        {
            get { return mTriggers; }
            set { mTriggers = value; }
        }

        public List<string> Tables
        {
            get { return mTables; }
            set { mTables = value; }
        }

        /// <summary>
        /// Builds a lookup by view name; throws on a null list, on a view with a null name, and on
        /// two views with the same name.
        /// </summary>
        public static Dictionary<string, DatabaseView> ListToDictionary(List<DatabaseView> views)
        {
            if (views == null) throw new ArgumentNullException("views");
            Dictionary<string, DatabaseView> dictView = new Dictionary<string, DatabaseView>();
            foreach (DatabaseView view in views)
            {
                dictView.Add(view.Name, view);
            }
            return dictView;
        }
    }
}
