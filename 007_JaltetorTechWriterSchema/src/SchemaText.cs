using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Represents an unrestricted text node in a content model.
    /// </summary>
    public class SchemaText : SchemaParticle
    {
        #region Fields
        /// <summary>
        /// Both bounds start at zero unless set; nothing here checks that MinOccurs does not exceed
        /// MaxOccurs.
        /// </summary>
        private int mMinOccurs;
        private int mMaxOccurs;
        #endregion //Fields

        #region Constructors
        public SchemaText() {}
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the name of this node that is common to all uses of this node in a schema.
        /// </summary>
        /// <value>The string "text".</value>
        [XmlIgnore()]
        public override string Name
        {
            // Every text node shares this name regardless of position in the content model.
            get { return "text"; }
        }
        
        /// <summary>
        /// Gets the description of this node.
        /// </summary>
        [XmlIgnore()]
        public override DocBookFragment Description
        {
            // Description is fixed; the empty setter drops any assigned value so serializers and
            // callers cannot override it.
            get { return new DocBookFragment("An unrestricted text node."); }
            set { }
        }
        
        /// <summary>
        /// Gets and sets the minoccurs property of an instance of this class.
        /// </summary>
        public override int MinOccurs
        {
            get { return mMinOccurs; }
            set { mMinOccurs = value; }
        }

        /// <summary>
        /// Gets and sets the maxoccurs property of an instance of this class.
        /// </summary>
        public override int MaxOccurs
        {
            get { return mMaxOccurs; }
            set { mMaxOccurs = value; }
        }
        #endregion //Properties
    }
}
