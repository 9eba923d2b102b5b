/*
 * Turns a DocBook string into XHTML text by walking its nodes recursively with one XmlWriter.
 * WriteNode maps each element to a tag and class, WriteNodes recurses into children, and
 * WriteImage handles media. A section level passed down the recursion picks heading sizes, and the
 * base URI, prepared once in DocBookToHtml, prefixes relative image paths. Elements with no
 * mapping are unwrapped, so only their content appears.
 */
using System;
using System.IO;
using System.Xml;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// Converts DocBook to the XHTML the editor shows. A topic becomes a whole document whose
	/// body holds a div.topicsection; any other element becomes the matching XHTML fragment. An
	/// element bound to an annotation (xml:id and a:type) becomes an editable block carrying the
	/// annotation id.
	/// </summary>
	public static class DocBookConvert
	{
		private const string XhtmlNs = "http://www.w3.org/1999/xhtml";
		private const string XLinkNs = "http://www.w3.org/1999/xlink";
		private const string XmlNs = "http://www.w3.org/XML/1998/namespace";
		/// <summary>HTML ol types and the DocBook numerations they stand for.</summary>
		internal static readonly string[] ListTypes = { "1", "I", "i", "A", "a" };
		/// <summary>
		/// Kept index-aligned with ListTypes, because a numeration's position picks the type:
		/// upperroman, at index 1, gives "I".
		/// </summary>
		internal static readonly string[] Numerations = { "arabic", "upperroman", "lowerroman", "upperalpha", "loweralpha" };

		public static string DocBookToHtml(string docbook, string baseUri, string title)
		{
			XmlDocument doc = new XmlDocument();
			// Whitespace text nodes are kept so that spacing between inline elements survives into
			// the XHTML.
			doc.PreserveWhitespace = true;
			doc.LoadXml(docbook);
			XmlElement root = doc.DocumentElement;
			StringWriter sw = new StringWriter();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(sw, settings))
			{
				string role = root.GetAttribute("role");
				// This is the same test WriteNode applies at level 0, so the html wrapper and the
				// topicsection class always come together.
				bool topic = root.LocalName == "section" && (role == "topic" || role == "inline-topic");
				if (topic)
				{
					writer.WriteStartElement("html", XhtmlNs);
					writer.WriteStartElement("head", XhtmlNs);
					writer.WriteElementString("title", XhtmlNs, title);
					writer.WriteEndElement();
					writer.WriteStartElement("body", XhtmlNs);
				}
				// Trimming and then appending one slash normalises the base, so "img" and "img/"
				// both give "img/". Level 0 marks the root.
				WriteNode(writer, root, baseUri.TrimEnd('/') + "/", title, 0);
				if (topic)
				{
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
			}
			return sw.ToString();
		}

		private static void WriteNodes(XmlWriter writer, XmlNode parent, string baseUri, string title, int level)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				WriteNode(writer, node, baseUri, title, level);
			}
		}

		private static void WriteNode(XmlWriter writer, XmlNode node, string baseUri, string title, int level)
		{
			XmlProcessingInstruction pi = node as XmlProcessingInstruction;
			if (pi != null)
			{
				if (pi.Name == "lb")
				{
					writer.WriteElementString("br", XhtmlNs, "");
				}
				else if (pi.Name == "twfield")
				{
					// Fields show a sample of their value.
					XmlDocument field = new XmlDocument();
					// The instruction's data is parsed as the attribute list of a dummy element,
					// so it must be well-formed XML attributes. The name and description are read
					// from it.
					field.LoadXml("<f " + pi.Data + "/>");
					string name = field.DocumentElement.GetAttribute("name");
					writer.WriteStartElement("span", XhtmlNs);
					writer.WriteAttributeString("class", "field");
					writer.WriteAttributeString("fieldtype", name);
					writer.WriteAttributeString("contenteditable", "false");
					writer.WriteAttributeString("title", field.DocumentElement.GetAttribute("description"));
					// Sample text by name: document-title shows the title argument, page-number
					// shows "#", page-count shows "N", a name ending in -date or -time shows the
					// current date or time, and any other name shows itself.
					writer.WriteString(name == "document-title" ? title : name == "page-number" ? "#" : name == "page-count" ? "N" : name.EndsWith("-date") ? DateTime.Now.ToShortDateString() : name.EndsWith("-time") ? DateTime.Now.ToShortTimeString() : name);
					writer.WriteEndElement();
				}
				return;
			}
			XmlElement e = node as XmlElement;
			if (e == null)
			{
				// Text, whitespace and CDATA are written as escaped text. Comments, which are also
				// character data, and other node kinds are dropped.
				if (node is XmlCharacterData && !(node is XmlComment))
					writer.WriteString(node.Value);
				return;
			}
			string role = e.GetAttribute("role");
			string tag = null;
			string cssClass = null;
			switch (e.LocalName)
			{
				case "section":
					tag = "div";
					// Only the outermost section can be a topicsection. The level then rises so
					// that titles inside get deeper headings.
					cssClass = level == 0 && (role == "topic" || role == "inline-topic") ? "topicsection" : "section";
					level++;
					break;
				case "title":
					// Heading size follows nesting and is clamped to 1 through 5. A title in the
					// top section (level 1) gives h1, one in a section nested inside it gives h2,
					// one at depth 7 gives h5, and a title outside any section also gives h1.
					tag = "h" + Math.Min(Math.Max(level, 1), 5);
					break;
				case "titleabbrev": case "info": case "textobject":
					return;
				case "para": case "simpara": tag = "p"; break;
				case "bridgehead":
					string renderAs = e.GetAttribute("renderas");
					if (renderAs == "other")
					{
						tag = "div";
						cssClass = "othertitle";
					}
					else
					{
						// renderas sect2 gives h2; any value not starting with sect, including an
						// empty one, gives h4.
						tag = renderAs.StartsWith("sect") ? "h" + renderAs.Substring(4) : "h4";
					}
					break;
				case "emphasis": tag = role == "strong" || role == "bold" ? "strong" : role == "underline" ? "u" : "em"; break;
				case "superscript": tag = "sup"; break;
				case "subscript": tag = "sub"; break;
				case "code": case "literal": tag = "code"; break;
				case "programlisting": case "screen": tag = "pre"; break;
				case "itemizedlist": tag = "ul"; break;
				case "orderedlist": tag = "ol"; break;
				case "listitem": tag = "li"; break;
				case "blockquote": tag = "blockquote"; break;
				case "informaltable": case "table": tag = "table"; break;
				case "colgroup": case "col": case "thead": case "tbody": case "tr": case "td": case "th": tag = e.LocalName; break;
				case "errortext": tag = "span"; cssClass = "error"; break;
				case "link": tag = e.HasAttribute("linkend") ? "topiclink" : "a"; break;
				case "mediaobject": case "inlinemediaobject":
					WriteImage(writer, e, baseUri);
					return;
			}
			if (tag == null)
			{
				// Unmapped elements are unwrapped: their children are written at the same level in
				// place of the element.
				WriteNodes(writer, e, baseUri, title, level);
				return;
			}
			writer.WriteStartElement(tag, XhtmlNs);
			string id = e.GetAttribute("id", XmlNs);
			string type = e.GetAttribute("type", XLinkNs);
			// Both xml:id and the xlink type must be non-empty. The class then becomes
			// bind-editable- plus the type, replacing any section or error class.
			if (id.Length > 0 && type.Length > 0)
			{
				// The region bound to an annotation.
				writer.WriteAttributeString("contenteditable", "true");
				writer.WriteAttributeString("id", id);
				writer.WriteAttributeString("a-type", type);
				cssClass = "bind-editable-" + type;
			}
			if (cssClass != null)
				writer.WriteAttributeString("class", cssClass);
			if (e.LocalName == "link")
			{
				if (e.HasAttribute("linkend"))
					writer.WriteAttributeString("linkend", e.GetAttribute("linkend"));
				// href is written from xlink:href even when it is empty; topic links also keep
				// their linkend.
				writer.WriteAttributeString("href", e.GetAttribute("href", XLinkNs));
			}
			else if (e.LocalName == "col" && e.HasAttribute("width"))
			{
				writer.WriteAttributeString("width", e.GetAttribute("width"));
			}
			else if (e.LocalName == "orderedlist" && Array.IndexOf(Numerations, e.GetAttribute("numeration")) >= 0)
			{
				writer.WriteAttributeString("type", ListTypes[Array.IndexOf(Numerations, e.GetAttribute("numeration"))]);
			}
			// A list item holding one paragraph shows the paragraph's content.
			XmlNodeList content = e.SelectNodes("*");
			// Only element children are counted, so a list item whose single element is a para is
			// written as that para's children, without a p.
			if (e.LocalName == "listitem" && content.Count == 1 && content[0].LocalName == "para")
				WriteNodes(writer, content[0], baseUri, title, level);
			else
				WriteNodes(writer, e, baseUri, title, level);
			writer.WriteEndElement();
		}

		/// <summary>
		/// An image refers to its file relative to the image folder (unless it is a full URI);
		/// width and depth become its size.
		/// </summary>
		private static void WriteImage(XmlWriter writer, XmlElement media, string baseUri)
		{
			// Only the first imagedata descendant is used; media with none writes nothing.
			XmlElement data = media.SelectSingleNode(".//*[local-name()='imagedata']") as XmlElement;
			if (data == null)
				return;
			writer.WriteStartElement("img", XhtmlNs);
			string fileref = data.GetAttribute("fileref");
			// Absolute URIs pass through unchanged. Otherwise the file is appended to the base, so
			// pic.png under img/ becomes img/pic.png.
			writer.WriteAttributeString("src", Uri.IsWellFormedUriString(fileref, UriKind.Absolute) ? fileref : baseUri + fileref);
			string style = "display: block;";
			// DocBook depth becomes the CSS height. Values are copied as written, units included.
			if (data.HasAttribute("depth"))
				style += " height: " + data.GetAttribute("depth") + ";";
			if (data.HasAttribute("width"))
				style += " width: " + data.GetAttribute("width") + ";";
			writer.WriteAttributeString("style", style);
			XmlNode alt = media.SelectSingleNode(".//*[local-name()='phrase']");
			if (alt != null)
				writer.WriteAttributeString("alt", alt.InnerText);
			writer.WriteEndElement();
		}
	}
}
