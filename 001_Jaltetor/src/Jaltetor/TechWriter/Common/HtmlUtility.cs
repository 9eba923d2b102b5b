/*
 * Turns an HTML comment into DocBook XML text. ConvertHtmlToDocBookFragment parses the HTML into
 * an XmlDocument, opens a DocBook section with role "comments" and passes the root element to
 * WriteNodes. WriteNodes writes text itself and hands each element to WriteElement, which maps the
 * HTML tag to a DocBook element, often through WriteWrapped, and recurses back into WriteNodes for
 * the children. The preformatted flag travels down the whole recursion; pre turns it on, and then
 * line breaks in the text become "lb" processing instructions.
 */
using System;
using System.IO;
using System.Xml;
using Sgml;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Converts HTML comments to DocBook.
	/// </summary>
	public static class HtmlUtility
	{
		/// <summary>
		/// Every element the converter writes is put in this namespace.
		/// </summary>
		private const string DocBookNs = "http://docbook.org/ns/docbook";

		/// <summary>
		/// A div whose class is one of these becomes a section with that role, and its title
		/// attribute becomes the section title (the parameter, column, enum or exception name, or
		/// the user-defined key).
		/// </summary>
		private static readonly string[] mSectionRoles = { "params", "columns", "enums", "exceptions", "param", "column", "enum", "exception", "returns", "example", "user-defined" };

		/// <summary>
		/// Whitespace-only text directly inside these elements is layout, not content.
		/// </summary>
		private static readonly string[] mContainers = { "html", "body", "div", "ul", "ol", "dl", "table", "thead", "tbody", "tr", "colgroup" };

		/// <summary>
		/// Convert an HTML fragment ("&lt;body&gt;...&lt;/body&gt;") to a DocBook section whose
		/// role is "comments".
		/// </summary>
		/// <param name="html">The HTML.</param>
		/// <returns>The DocBook section as XML text.</returns>
		public static string ConvertHtmlToDocBookFragment(string html)
		{
			// The HTML doctype lets the SGML parser load HTML that is not well-formed XML, and
			// lower-case folding makes tags such as "P" or "B" match the lower-case names in
			// WriteElement.
			SgmlReader reader = new SgmlReader();
			reader.DocType = "HTML";
			reader.CaseFolding = CaseFolding.ToLower;
			reader.InputStream = new StringReader(html);
			XmlDocument doc = new XmlDocument();
			// Keeps whitespace-only text nodes, so that WriteNodes can decide which of them to
			// keep.
			doc.PreserveWhitespace = true;
			doc.Load(reader);
			reader.Close();

			StringWriter sw = new StringWriter();
			XmlWriterSettings settings = new XmlWriterSettings();
			// The result is only the section element, with no XML declaration in front of it.
			settings.OmitXmlDeclaration = true;
			XmlWriter writer = XmlWriter.Create(sw, settings);
			writer.WriteStartElement("section", DocBookNs);
			writer.WriteAttributeString("role", "comments");
			// The root element itself is not converted; only its children are.
			WriteNodes(writer, doc.DocumentElement, false);
			writer.WriteEndElement();
			// Closing flushes the writer into sw, so this must happen before ToString.
			writer.Close();
			return sw.ToString();
		}

		private static void WriteNodes(XmlWriter writer, XmlNode parent, bool preformatted)
		{
			foreach (XmlNode n in parent.ChildNodes)
			{
				// XML comments are dropped. Other character data, including whitespace and CDATA,
				// is written as text, and any other node type is ignored.
				if (n is XmlElement)
				{
					WriteElement(writer, (XmlElement)n, preformatted);
				}
				else if (n is XmlCharacterData && !(n is XmlComment))
				{
					// In a listing all text is kept. For example, "a\r\nb\n" splits into "a", "b"
					// and "", which gives a, lb, b, lb and an empty string.
					if (preformatted)
					{
						// Line breaks in a listing are written as "lb" processing instructions.
						string[] lines = n.Value.Replace("\r\n", "\n").Split('\n');
						for (int i = 0; i < lines.Length; i++)
						{
							if (i > 0)
								writer.WriteProcessingInstruction("lb", null);
							writer.WriteString(lines[i]);
						}
					}
					else if (n.Value.Trim().Length > 0 || (n.PreviousSibling != null && n.NextSibling != null && Array.IndexOf(mContainers, parent.LocalName) < 0))
					{
						// Whitespace-only text is kept only between two siblings inside a parent
						// that is not a container. For example, the space in "<b>x</b> <i>y</i>"
						// inside a p is kept, but the same space directly inside ul or tr is
						// dropped.
						writer.WriteString(n.Value);
					}
				}
			}
		}

		private static void WriteElement(XmlWriter writer, XmlElement e, bool preformatted)
		{
			switch (e.LocalName)
			{
				case "p": WriteWrapped(writer, "para", e, preformatted); break;
				case "i": case "em": case "cite": WriteWrapped(writer, "emphasis", e, preformatted); break;
				case "sub": WriteWrapped(writer, "subscript", e, preformatted); break;
				case "sup": WriteWrapped(writer, "superscript", e, preformatted); break;
				case "code": case "tt": WriteWrapped(writer, "code", e, preformatted); break;
				// Once it is set by pre, preformatted stays true for every descendant, because no
				// case sets it back to false.
				case "pre": WriteWrapped(writer, "programlisting", e, true); break;
				case "ul": WriteWrapped(writer, "itemizedlist", e, preformatted); break;
				case "ol": WriteWrapped(writer, "orderedlist", e, preformatted); break;
				case "table": WriteWrapped(writer, "informaltable", e, preformatted); break;
				// These table parts keep their HTML names, in the DocBook namespace.
				case "thead": case "tbody": case "tr": case "td": case "th": WriteWrapped(writer, e.LocalName, e, preformatted); break;
				case "h1": case "h2": case "h3": case "h4": case "h5": case "h6": WriteWrapped(writer, "bridgehead", e, preformatted); break;
				case "br": writer.WriteProcessingInstruction("lb", null); break;
				// These elements are dropped together with all of their content.
				case "script": case "style": case "head": break;

				case "b":
				case "strong":
					writer.WriteStartElement("emphasis", DocBookNs);
					writer.WriteAttributeString("role", "strong");
					WriteNodes(writer, e, preformatted);
					writer.WriteEndElement();
					break;

				case "li":
					// List items hold blocks, so loose content is put in a para.
					writer.WriteStartElement("listitem", DocBookNs);
					// The relative path looks only at direct children. "<li>text</li>" becomes
					// listitem/para/text; with a block child, the children are written without a
					// para around them.
					if (e.SelectSingleNode("p|ul|ol|table|pre") == null)
						WriteWrapped(writer, "para", e, preformatted);
					else
						WriteNodes(writer, e, preformatted);
					writer.WriteEndElement();
					break;

				case "a":
					// An anchor with no href, or an empty one, gives only its content.
					if (e.GetAttribute("href").Length == 0)
					{
						WriteNodes(writer, e, preformatted);
						break;
					}
					writer.WriteStartElement("link", DocBookNs);
					writer.WriteAttributeString("xlink", "href", "http://www.w3.org/1999/xlink", e.GetAttribute("href"));
					WriteNodes(writer, e, preformatted);
					writer.WriteEndElement();
					break;

				case "img":
					writer.WriteStartElement("inlinemediaobject", DocBookNs);
					writer.WriteStartElement("imageobject", DocBookNs);
					writer.WriteStartElement("imagedata", DocBookNs);
					writer.WriteAttributeString("fileref", e.GetAttribute("src"));
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.WriteEndElement();
					break;

				case "div":
					// The class must equal a role exactly, so "param x" does not match, and the
					// div gives only its content.
					if (Array.IndexOf(mSectionRoles, e.GetAttribute("class")) < 0)
					{
						WriteNodes(writer, e, preformatted);
						break;
					}
					writer.WriteStartElement("section", DocBookNs);
					writer.WriteAttributeString("role", e.GetAttribute("class"));
					// An empty title attribute still writes an empty title element.
					if (e.HasAttribute("title"))
						writer.WriteElementString("title", DocBookNs, e.GetAttribute("title"));
					WriteNodes(writer, e, preformatted);
					writer.WriteEndElement();
					break;

				default:
					// Any other element (span, font, u...) gives only its content.
					WriteNodes(writer, e, preformatted);
					break;
			}
		}

		/// <summary>
		/// Writes a single element around the converted children and passes preformatted on
		/// unchanged.
		/// </summary>
		private static void WriteWrapped(XmlWriter writer, string name, XmlElement e, bool preformatted)
		{
			writer.WriteStartElement(name, DocBookNs);
			WriteNodes(writer, e, preformatted);
			writer.WriteEndElement();
		}
	}
}
