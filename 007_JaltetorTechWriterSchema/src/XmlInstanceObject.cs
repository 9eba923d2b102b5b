using System.Xml;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Base of the nodes of an XML instance tree: a node with a qualified name.
    /// </summary>
    internal class XmlInstanceObject
    {
        private XmlQualifiedName mQualifiedName;

        internal XmlInstanceObject() {}

        internal XmlQualifiedName QualifiedName
        {
            get { return mQualifiedName; }
            set { mQualifiedName = value; }
        }
    }
}
