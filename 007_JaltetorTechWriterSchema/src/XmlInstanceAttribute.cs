/*
 * One attribute of an XML instance, with its qualified name, its use and a link to the next
 * attribute, so attributes chain as a singly linked list.
 */
using System.Xml.Schema;

namespace Jaltetor.TechWriter.Schema
{
	internal class XmlInstanceAttribute : XmlInstanceObject
	{
		private XmlSchemaUse attrUse;
		private XmlInstanceAttribute nextAttribute;

		internal XmlInstanceAttribute(System.Xml.XmlQualifiedName name)
		{
			// Copies name and namespace into a new XmlQualifiedName instead of keeping the
			// caller's object.
			this.QualifiedName = new System.Xml.XmlQualifiedName(name.Name, name.Namespace);
		}

		internal XmlSchemaUse AttrUse {
			get {
				return attrUse;
			}
			set {
				attrUse = value;
			}
		}

		internal XmlInstanceAttribute NextAttribute {
			get {
				return nextAttribute;
			}
			set {
				nextAttribute = value;
			}
		}
	}
}
