/*
 * Models a database view: its definition text, its columns, triggers, referenced items and table
 * names. The parameterless constructor starts every list empty. The title is built by the shared
 * content formatter from the view item kind and the name. ListToDictionary turns a list of views
 * into a lookup keyed by name.
 */
using Jaltetor.TechWriter.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
    [Serializable()]
    public class DatabaseView : DatabaseItem
    {
        private string mDefinition;
        /// <summary>
        /// These null initializers are replaced at once in the constructor, so a new view never
        /// exposes a null list; only a setter can put null back.
        /// </summary>
        private List<DatabaseColumn> mColumns = null;
        private List<DatabaseTrigger> mTriggers = null;
        private List<ItemReference> mReferences;
        private List<string> mTables;

        public DatabaseView() 
        { 
            mColumns = new List<DatabaseColumn>(); 
            mTriggers = new List<DatabaseTrigger>();
            mTables = new List<string>();
            mReferences = new List<ItemReference>();
        }

        public DatabaseView(string name) : this() { Name = name; }

        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        /// <summary>
        /// For example "View: Orders".
        /// </summary>
        protected override string DefaultTitle
        {
            get { return Content.FormatItemTitle(DatabaseSource.ViewItems, Name); }
        }

        /// <summary>
        /// The tables, views and functions the definition names.
        /// </summary>
        public List<ItemReference> References
        {
            get { return mReferences; }
            set { mReferences = value; }
        }

        /// <summary>
        /// Columns and triggers serialize as repeated Column and Trigger elements with no wrapping
        /// element. References and Tables lack this attribute, so each gets a wrapping element
        /// named after its property.
        /// </summary>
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

        public static Dictionary<string, DatabaseView> ListToDictionary(List<DatabaseView> views)
        {
            if (views == null) throw new ArgumentNullException("views");
            Dictionary<string, DatabaseView> dictView = new Dictionary<string, DatabaseView>();
            foreach (DatabaseView view in views)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so two views with the
                // same Name make the whole call fail. The default comparer is used, so names that
                // differ only in case are kept as separate keys.
                dictView.Add(view.Name, view);
            }
            return dictView;
        }
    }
}
