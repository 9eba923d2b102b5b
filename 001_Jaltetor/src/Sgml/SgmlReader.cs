// Stands in for the SgmlReader class of the Sgml library (its enums are in Sgml.cs): it reads HTML
// as an XmlReader. The HTML parsing is handed to the HtmlAgilityPack package; this class only
// writes the parsed tree out as well-formed XML and reads that.
using System.IO;
using System.Xml;
using HtmlAgilityPack;

namespace Sgml {
    /// <summary>
    /// Reads an HTML document from InputStream as XML. Several top-level elements are wrapped in
    /// an html element; comments are dropped; an xmlns attribute sets the namespace of its element
    /// and of the elements below it.
    /// </summary>
    public class SgmlReader : XmlReader {
        /// <summary>
        /// Stays null until the Reader property first builds it; Close only closes it once it has
        /// been built.
        /// </summary>
        private XmlTextReader mReader;
        /// <summary>
        /// This value is copied onto the inner reader once, when Reader builds it, so a change
        /// after the first read or property access does not reach that reader.
        /// </summary>
        private WhitespaceHandling mWhitespaceHandling = WhitespaceHandling.All;

        public string DocType { get; set; }
        public CaseFolding CaseFolding { get; set; }
        public TextReader InputStream { get; set; }

        public WhitespaceHandling WhitespaceHandling {
            get { return mWhitespaceHandling; }
            set { mWhitespaceHandling = value; }
        }

        /// <summary>
        /// On first use this parses all of InputStream with HtmlAgilityPack, writes the tree as XML
        /// text into a string, and wraps that string in an XmlTextReader. Every XmlReader override
        /// below goes through here, so InputStream and CaseFolding must be set before any of them
        /// is called.
        /// </summary>
        private XmlTextReader Reader {
            get {
                if (mReader == null) {
                    HtmlDocument html = new HtmlDocument();
                    // Asks the parser to repair badly nested tags, so WriteNodes gets a properly
                    // nested tree to write.
                    html.OptionFixNestedTags = true;
                    html.Load(InputStream);

                    StringWriter sw = new StringWriter();
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // Fragment conformance lets the writer take top-level text or several
                    // top-level elements without throwing.
                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                    XmlWriter writer = XmlWriter.Create(sw, settings);
                    // Only elements and non-blank text nodes count as roots. For example,
                    // "<p>a</p><p>b</p>" gives 2 and gets an html wrapper, a single html element
                    // gives 1 and does not, and empty input gives 0 and becomes an empty html
                    // element.
                    int roots = 0;
                    foreach (HtmlNode n in html.DocumentNode.ChildNodes) {
                        if (n.NodeType == HtmlNodeType.Element || (n.NodeType == HtmlNodeType.Text && n.InnerText.Trim().Length > 0)) {
                            roots++;
                        }
                    }
                    if (roots != 1) {
                        // This wrapper element is not closed explicitly; writer.Close closes any
                        // elements still open.
                        writer.WriteStartElement(Fold("html"));
                    }
                    // Top-level elements start in no namespace unless they carry their own xmlns.
                    WriteNodes(writer, html.DocumentNode, string.Empty);
                    writer.Close();

                    mReader = new XmlTextReader(new StringReader(sw.ToString()));
                    mReader.WhitespaceHandling = mWhitespaceHandling;
                    // With a null resolver the inner reader does not fetch external resources.
                    mReader.XmlResolver = null;
                }
                return mReader;
            }
        }

        /// <summary>
        /// ToUpper and ToLower use invariant casing; any other CaseFolding value keeps the name as
        /// written. For example, "Div" becomes "div" under ToLower.
        /// </summary>
        private string Fold(string name) {
            return CaseFolding == CaseFolding.ToUpper ? name.ToUpperInvariant() : CaseFolding == CaseFolding.ToLower ? name.ToLowerInvariant() : name;
        }

        /// <summary>
        /// Text is de-entitized here and escaped again by WriteString, so "&amp;amp;" in the HTML
        /// is written back as "&amp;amp;". Node types other than text and element, such as
        /// comments, match neither branch and are dropped.
        /// </summary>
        private void WriteNodes(XmlWriter writer, HtmlNode parent, string ns) {
            foreach (HtmlNode n in parent.ChildNodes) {
                if (n.NodeType == HtmlNodeType.Text) {
                    writer.WriteString(HtmlEntity.DeEntitize(((HtmlTextNode)n).Text));
                }
                else if (n.NodeType == HtmlNodeType.Element) {
                    // An element inherits its parent's namespace unless it has its own xmlns. In
                    // <svg xmlns="X"><g/></svg>, both svg and g are written in namespace X.
                    string childNs = n.GetAttributeValue("xmlns", ns);
                    // OriginalName keeps the source spelling before Fold applies. EncodeLocalName
                    // escapes characters that are not valid in XML names, so an odd tag name does
                    // not make the writer throw.
                    writer.WriteStartElement(XmlConvert.EncodeLocalName(Fold(n.OriginalName)), childNs);
                    foreach (HtmlAttribute a in n.Attributes) {
                        // Namespace declarations are written by the writer itself; a repeated
                        // attribute keeps its first value.
                        if (!a.Name.StartsWith("xmlns") && n.Attributes[a.Name] == a) {
                            writer.WriteAttributeString(XmlConvert.EncodeLocalName(Fold(a.OriginalName)), HtmlEntity.DeEntitize(a.Value));
                        }
                    }
                    WriteNodes(writer, n, childNs);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Each of these members only forwards to Reader, so the first call to any of them triggers
        /// the parse.
        /// </summary>
        public override int AttributeCount { get { return Reader.AttributeCount; } }
        public override string BaseURI { get { return Reader.BaseURI; } }
        public override int Depth { get { return Reader.Depth; } }
        public override bool EOF { get { return Reader.EOF; } }
        public override bool IsEmptyElement { get { return Reader.IsEmptyElement; } }
        public override string LocalName { get { return Reader.LocalName; } }
        public override string NamespaceURI { get { return Reader.NamespaceURI; } }
        public override XmlNameTable NameTable { get { return Reader.NameTable; } }
        public override XmlNodeType NodeType { get { return Reader.NodeType; } }
        public override string Prefix { get { return Reader.Prefix; } }
        public override ReadState ReadState { get { return Reader.ReadState; } }
        public override string Value { get { return Reader.Value; } }
        public override string GetAttribute(int i) { return Reader.GetAttribute(i); }
        public override string GetAttribute(string name) { return Reader.GetAttribute(name); }
        public override string GetAttribute(string name, string namespaceURI) { return Reader.GetAttribute(name, namespaceURI); }
        public override string LookupNamespace(string prefix) { return Reader.LookupNamespace(prefix); }
        public override bool MoveToAttribute(string name) { return Reader.MoveToAttribute(name); }
        public override bool MoveToAttribute(string name, string ns) { return Reader.MoveToAttribute(name, ns); }
        public override bool MoveToElement() { return Reader.MoveToElement(); }
        public override bool MoveToFirstAttribute() { return Reader.MoveToFirstAttribute(); }
        public override bool MoveToNextAttribute() { return Reader.MoveToNextAttribute(); }
        public override bool Read() { return Reader.Read(); }
        public override bool ReadAttributeValue() { return Reader.ReadAttributeValue(); }
        public override void ResolveEntity() { Reader.ResolveEntity(); }
        /// <summary>
        /// This does not go through Reader, so closing before any read does not parse the input.
        /// </summary>
        public override void Close() { if (mReader != null) mReader.Close(); }
    }
}
