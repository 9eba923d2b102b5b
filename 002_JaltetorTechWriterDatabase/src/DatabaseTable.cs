using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Represents a table within a database.
    /// </summary>
    public class DatabaseTable : DatabaseItem, IComparable<DatabaseTable>
    {
        /// <summary>
        /// Besides its columns, this holds keys, indexes and relationships gathered while reading
        /// the database.
        /// </summary>
        private List<DatabaseColumn> mColumns;
        private List<DatabaseRelationship> mRelationships;
        private List<DatabaseTrigger> mTriggers;
        private List<DatabaseConstraint> mConstraints;
        private List<DatabaseIndex> mIndexes;

        // Temporary storage fields
        private string mDefinition;
        private int mRecordCount = -1;
        /// <summary>
        /// This holds view names, not view objects, and is filled while views are read.
        /// </summary>
        private List<string> mViews;

        #region Table Properties

        /// <summary>
        /// Gets whether this table is being excluded from the export.
        /// </summary>
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public DatabaseTable()
        {
            // Every list starts empty, so a newly constructed table never has a null collection.
            // The setters can still assign null.
            mColumns = new List<DatabaseColumn>();
            mRelationships = new List<DatabaseRelationship>();
            mTriggers = new List<DatabaseTrigger>();
            mConstraints = new List<DatabaseConstraint>();
            mIndexes = new List<DatabaseIndex>();
            mViews = new List<string>();
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="name">Name of the table.</param>
        public DatabaseTable(string name)
            :
            this()
        {
            Name = name;
        }

        /// <summary>
        /// The CREATE TABLE text the source builds from the catalogue.
        /// </summary>
        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        /// <summary>
        /// -1 when the source cannot count the rows.
        /// </summary>
        public int RecordCount
        {
            get { return mRecordCount; }
            set { mRecordCount = value; }
        }

        /// <summary>
        /// For example "Table: Orders".
        /// </summary>
        protected override string DefaultTitle
        {
            get { return Content.FormatItemTitle(DatabaseSource.TableItems, Name); }
        }

        /// <summary>
        /// Tables sort by name, ignoring case.
        /// </summary>
        public int CompareTo(DatabaseTable other)
        {
            return string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Lists

        /// <summary>
        /// Gets or sets the list of indexes.
        /// </summary>
        [XmlElement(typeof(DatabaseIndex), ElementName = "Index")]
        public List<DatabaseIndex> Indexes
        {
            get { return mIndexes; }
            set { mIndexes = value; }
        }

        /// <summary>
        /// Gets or sets the list of constraints.
        /// </summary>
        [XmlElement(typeof(DatabaseConstraint), ElementName = "Constraint")]
        public List<DatabaseConstraint> Constraints
        {
            get { return mConstraints; }
            set { mConstraints = value; }
        }

        /// <summary>
        /// Gets or sets the list of triggers.
        /// </summary>
        [XmlElement(typeof(DatabaseTrigger), ElementName = "Trigger")]
        public List<DatabaseTrigger> Triggers
        {
            get { return mTriggers; }
            set { mTriggers = value; }
        }

        /// <summary>
        /// Gets or sets the collection of columns for this object.
        /// </summary>
        [XmlElement(typeof(DatabaseColumn), ElementName = "Column")]
        public List<DatabaseColumn> Columns
        {
            get { return mColumns; }
            set { mColumns = value; }
        }

        /// <summary>
        /// Gets or sets the collection of relationships.
        /// </summary>
        [XmlElement(typeof(DatabaseRelationship), ElementName = "Relationship")]
        public List<DatabaseRelationship> Relationships
        {
            get { return mRelationships; }
            set { mRelationships = value; }
        }

        /// <summary>
        /// Gets or sets the collection of views for this database table.
        /// </summary>
        public List<string> Views
        {
            get { return mViews; }
            set { mViews = value; }
        }

        #endregion

        #region ListToDictionary() Method

        /// <summary>
        /// Converts a list of database tables into a dictionary of database tables.
        /// </summary>
        /// <param name="tables">List of database tables.</param>
        /// <returns>Returns the corresponding dictionary.</returns>
        public static Dictionary<string, DatabaseTable> ListToDictionary(List<DatabaseTable> tables)
        {
            if (tables == null)
            {
                // A null list is rejected, while an empty list gives an empty dictionary.
                throw new ArgumentNullException("tables");
            }
            Dictionary<string, DatabaseTable> result = new Dictionary<string, DatabaseTable>();
            foreach (DatabaseTable item in tables)
            {
                // Names are keys, so a duplicate name throws ArgumentException and a null name
                // throws ArgumentNullException. Lookups by name are case-sensitive because the
                // default comparer is used.
                result.Add(item.Name, item);
            }
            return result;
        }

        #endregion
    }
}
