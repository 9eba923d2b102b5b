/*
 * Both column lists start empty rather than null. The XmlElement attributes write each entry as a
 * repeated PrimaryColumn or ForeignColumn element directly inside the relationship element, with
 * no wrapper element for the list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// A foreign key: the columns of ForeignTable that refer to the columns of PrimaryTable.
    /// </summary>
    public class DatabaseRelationship : DatabaseItem
    {
        private string mPrimaryTable;
        private string mForeignTable;
        private List<string> mPrimaryColumns = new List<string>();
        private List<string> mForeignColumns = new List<string>();

        public DatabaseRelationship() { }

        public DatabaseRelationship(string name) : base(name) { }

        public string PrimaryTable { get { return mPrimaryTable; } set { mPrimaryTable = value; } }
        public string ForeignTable { get { return mForeignTable; } set { mForeignTable = value; } }

        [XmlElement(ElementName = "PrimaryColumn", Type = typeof(string))]
        public List<string> PrimaryColumns { get { return mPrimaryColumns; } set { mPrimaryColumns = value; } }

        [XmlElement(ElementName = "ForeignColumn", Type = typeof(string))]
        public List<string> ForeignColumns { get { return mForeignColumns; } set { mForeignColumns = value; } }
    }
}
