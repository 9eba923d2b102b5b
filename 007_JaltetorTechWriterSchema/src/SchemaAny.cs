using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Represents a wildcard in a content model: any element from the given namespaces.
    /// </summary>
    public class SchemaAny : SchemaParticle
    {
        private int mMinOccurs;
        private int mMaxOccurs;
        private string mNamespace;

        public SchemaAny() {}

        /// <summary>
        /// Every wildcard shares the name "any".
        /// </summary>
        [XmlIgnore()]
        public override string Name
        {
            get { return "any"; }
        }

        [XmlIgnore()]
        public override DocBookFragment Description
        {
            get { return new DocBookFragment("Any element" + (string.IsNullOrEmpty(mNamespace) ? "." : " from " + mNamespace + ".")); }
            set { }
        }

        /// <summary>
        /// The namespace constraint of the wildcard, e.g. "##other" or a list of URIs.
        /// </summary>
        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }

        public override int MinOccurs
        {
            get { return mMinOccurs; }
            set { mMinOccurs = value; }
        }

        public override int MaxOccurs
        {
            get { return mMaxOccurs; }
            set { mMaxOccurs = value; }
        }
    }
}
