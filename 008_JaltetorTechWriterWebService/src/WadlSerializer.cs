/*
 * Gives XmlSerializer the classes it needs to turn a WADL document into objects. Deserialize
 * builds a serializer for WadlApplication, which reaches the other classes through its property
 * types. Every class is mapped to the WADL namespace constant. Property names are kept in lower
 * case because, without an explicit name, they are the element and attribute names. Children that
 * can appear in several kinds are collected in document order into object arrays, whose items the
 * reader tells apart by type.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

// The WADL 2009/02 element classes WadlSource reads (the ones WADL.cs lacks), in the style of WADL.cs.
namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// XmlRoot accepts only an "application" element in this namespace; a document with any other
    /// root makes Deserialize throw InvalidOperationException.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    [XmlRoot(Namespace = WadlSerializer.Namespace, ElementName = "application", IsNullable = false)]
    public class WadlApplication
    {
        /// <summary>
        /// Each repeated "doc" child becomes one array entry; when there are none, the array is
        /// left null.
        /// </summary>
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        /// <summary>
        /// With no XmlElement attribute, the property name "grammars" is the element name.
        /// </summary>
        public WadlGrammars grammars { get; set; }
        [XmlElement("resources")] public WadlResources[] resources { get; set; }
        /// <summary>
        /// Methods, params, representations and resource types at the top level are kept in one
        /// array in document order, and each element name maps to its own item type.
        /// </summary>
        [XmlElement("method", typeof(WadlMethod)), XmlElement("param", typeof(WadlParam)),
         XmlElement("representation", typeof(WadlRepresentation)), XmlElement("resource_type", typeof(WadlResourceType))]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlGrammars
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        [XmlElement("include")] public WadlInclude[] include { get; set; }
        /// <summary>
        /// Takes the child elements that doc and include do not match, such as grammar content
        /// placed inline, as raw XmlElement nodes.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlInclude
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        [XmlAttribute(DataType = "anyURI")] public string href { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlResources
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        [XmlElement("resource")] public WadlResource[] resource { get; set; }
        /// <summary>
        /// The @ allows the C# keyword as a property name; the attribute is still read as "base".
        /// </summary>
        [XmlAttribute("base", DataType = "anyURI")] public string @base { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlResource
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        [XmlElement("param")] public WadlParam[] param { get; set; }
        /// <summary>
        /// Methods and nested resources stay in document order in one array, and the nested
        /// resources repeat this same structure.
        /// </summary>
        [XmlElement("method", typeof(WadlMethod)), XmlElement("resource", typeof(WadlResource))]
        public object[] Items { get; set; }
        [XmlAttribute(DataType = "ID")] public string id { get; set; }
        /// <summary>
        /// An array attribute is read as a list separated by spaces, so each name in "type" becomes
        /// one entry.
        /// </summary>
        [XmlAttribute] public string[] type { get; set; }
        [XmlAttribute] public string queryType { get; set; }
        [XmlAttribute] public string path { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlMethod
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        public WadlRequest request { get; set; }
        [XmlElement("response")] public WadlResponse[] response { get; set; }
        [XmlAttribute(DataType = "ID")] public string id { get; set; }
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute(DataType = "anyURI")] public string href { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlRequest
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        [XmlElement("param")] public WadlParam[] param { get; set; }
        [XmlElement("representation")] public WadlRepresentation[] representation { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlDoc
    {
        /// <summary>
        /// Text and child markup of a doc element are kept together, in order, as XmlNode objects.
        /// </summary>
        [XmlText, XmlAnyElement] public XmlNode[] Any { get; set; }
        [XmlAttribute] public string title { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = WadlSerializer.Namespace)]
    public class WadlParam
    {
        [XmlElement("doc")] public WadlDoc[] doc { get; set; }
        [XmlAttribute(DataType = "anyURI")] public string href { get; set; }
        [XmlAttribute(DataType = "NMTOKEN")] public string name { get; set; }
        [XmlAttribute] public WadlParamStyle style { get; set; }
        /// <summary>
        /// XmlSerializer sets this to true only when a style attribute is present; otherwise style
        /// keeps its enum default.
        /// </summary>
        [XmlIgnore] public bool styleSpecified { get; set; }
        [XmlAttribute(DataType = "ID")] public string id { get; set; }
        /// <summary>
        /// The attribute's prefix is resolved against the namespaces in scope where it appears.
        /// </summary>
        [XmlAttribute] public XmlQualifiedName type { get; set; }
        [XmlAttribute("default")] public string @default { get; set; }
        /// <summary>
        /// These have no Specified partner, so an absent attribute reads as false.
        /// </summary>
        [XmlAttribute] public bool required { get; set; }
        [XmlAttribute] public bool repeating { get; set; }
        [XmlAttribute("fixed")] public string @fixed { get; set; }
        [XmlAttribute] public string path { get; set; }
    }

    /// <summary>
    /// Reads a WADL document into its WadlApplication.
    /// </summary>
    public static class WadlSerializer
    {
        /// <summary>
        /// Must stay a const, because attribute arguments above need compile-time constants.
        /// </summary>
        public const string Namespace = "http://wadl.dev.java.net/2009/02";

        public static WadlApplication Deserialize(TextReader reader)
        {
            // The reader is not disposed here, so it stays the caller's. Malformed or unexpected
            // XML raises InvalidOperationException.
            return (WadlApplication)new XmlSerializer(typeof(WadlApplication)).Deserialize(reader);
        }
    }
}
