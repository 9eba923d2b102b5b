/*
 * Describes one database index as a serializable record of three flags and an ordered list of
 * column names. Type is derived from the flags for display, so it is marked XmlIgnore and is never
 * written or read back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
    [Serializable()]
    public class DatabaseIndex : DatabaseItem
    {
        private List<string> mColumns;
        private bool mIsUnique = false;
        private bool mIsClustered = false;
        private bool mIsPrimaryKey = false;

        public bool IsUnique
        {
            get { return mIsUnique; }
            set { mIsUnique = value; }
        }

        public bool IsClustered
        {
            get { return mIsClustered; }
            set { mIsClustered = value; }
        }

        public bool IsPrimaryKey
        {
            get { return mIsPrimaryKey; }
            set { mIsPrimaryKey = value; }
        }

        /// <summary>
        /// The kind shown in the index listing, e.g. "Primary Key, Unique, Clustered".
        /// </summary>
        [XmlIgnore]
        public string Type
        {
            get
            {
                List<string> kinds = new List<string>();
                if (mIsPrimaryKey) { kinds.Add("Primary Key"); }
                if (mIsUnique) { kinds.Add("Unique"); }
                if (mIsClustered) { kinds.Add("Clustered"); }
                // The order is fixed as primary key, unique, clustered, whatever order the flags
                // were set in; with no flag set the result is an empty string. For example, a
                // primary key that is also clustered gives "Primary Key, Clustered".
                return string.Join(", ", kinds.ToArray());
            }
        }

        /// <summary>
        /// Each name is written as its own repeated Column element directly inside the index
        /// element, with no wrapping list element.
        /// </summary>
        [XmlElement(ElementName = "Column", Type = typeof(string))]
        public List<string> Columns
        {
            get { return mColumns; }
            set { mColumns = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; starting Columns as an empty list
        /// lets callers add to it without a null check.
        /// </summary>
        public DatabaseIndex() { mColumns = new List<string>(); }

        public DatabaseIndex(string name) : this() { Name = name; }
    }
}
