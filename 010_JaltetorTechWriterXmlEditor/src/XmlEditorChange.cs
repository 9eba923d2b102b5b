/*
 * Captures an editable element's inner XHTML when it is constructed. One Apply writes that XHTML
 * back into the editor. The other Apply parses it and either converts it to DocBook or flattens it
 * to text. WriteNodes maps each XHTML element to a DocBook element recursively through Add, and
 * sends images through WriteImage and the image cache. WriteBlocks then gathers inline runs into
 * para elements at the top level and inside list items and blockquotes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// The edited XHTML of one editable region. Applied to an annotation it is converted back to
	/// DocBook (or to plain text for a text annotation such as a title).
	/// </summary>
	public class XmlEditorChange : AnnotationChange
	{
		private const string DocBookNs = "http://docbook.org/ns/docbook";
		private const string XLinkNs = "http://www.w3.org/1999/xlink";
		/// <summary>
		/// Local names that WriteBlocks keeps as direct children of the container; every other
		/// converted node is wrapped in a para.
		/// </summary>
		private static readonly string[] mBlocks = { "para", "bridgehead", "programlisting", "itemizedlist", "orderedlist", "informaltable", "blockquote", "mediaobject" };

		private string mXhtml;

		public XmlEditorChange(XmlElement editable)
		{
			// This is a snapshot: later edits to the element do not change this change.
			mXhtml = editable.InnerXml;
		}

		/// <summary>
		/// Puts the edited content back into an editable element of the editor.
		/// </summary>
		public void Apply(XmlElement element)
		{
			element.InnerXml = mXhtml;
		}

		public override void Apply(Annotation annotation, ImageCache imageCache)
		{
			XmlDocument html = new XmlDocument();
			html.PreserveWhitespace = true;
			// XML has no &nbsp; entity, so it is replaced with the numeric reference 160 before
			// parsing. The wrapping div gives the fragment the single root LoadXml needs, and its
			// default namespace puts the elements in the XHTML namespace; the conversion matches
			// them by LocalName only.
			html.LoadXml("<div xmlns='http://www.w3.org/1999/xhtml'>" + mXhtml.Replace("&nbsp;", "&#160;") + "</div>");
			if (annotation.IsXml)
			{
				XmlDocument doc = new XmlDocument();
				// The section is only a container. Just its children go into the fragment.
				XmlElement section = doc.CreateElement("section", DocBookNs);
				WriteBlocks(section, html.DocumentElement, imageCache);
				annotation.Xml = new DocBookFragment(section.ChildNodes);
			}
			else
			{
				// InnerText joins all text and drops the markup, so a line break or image leaves
				// nothing.
				annotation.Text = html.DocumentElement.InnerText;
			}
		}

		/// <summary>
		/// Converts the children of an XHTML element; loose text and inline elements between
		/// blocks are gathered into paragraphs.
		/// </summary>
		private static void WriteBlocks(XmlElement target, XmlNode source, ImageCache imageCache)
		{
			// A node has only one parent, so appending a node to target or to a para moves it out
			// of holder. Each branch removes FirstChild, and that is what ends the loop. For
			// example, [" ", "Hi", emphasis, itemizedlist, "\n", "x"] becomes para("Hi",
			// emphasis), itemizedlist, para("x"). Whitespace-only text is dropped only where no
			// para is open.
			XmlElement holder = target.OwnerDocument.CreateElement("x");
			WriteNodes(holder, source, imageCache);
			XmlElement para = null;
			while (holder.HasChildNodes)
			{
				XmlNode node = holder.FirstChild;
				if (Array.IndexOf(mBlocks, node.LocalName) >= 0)
				{
					target.AppendChild(node);
					para = null;
				}
				else if (para == null && node is XmlCharacterData && node.Value.Trim().Length == 0)
				{
					holder.RemoveChild(node);
				}
				else
				{
					if (para == null)
						para = (XmlElement)target.AppendChild(target.OwnerDocument.CreateElement("para", DocBookNs));
					para.AppendChild(node);
				}
			}
		}

		private static void WriteNodes(XmlElement target, XmlNode source, ImageCache imageCache)
		{
			// New nodes are created in the target document rather than moved, so iterating the
			// source's children while converting is safe.
			foreach (XmlNode node in source.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null)
				{
					// Text, CDATA and whitespace are copied as plain text. Comments, and anything
					// that is neither an element nor character data, are dropped.
					if (node is XmlCharacterData && !(node is XmlComment))
						target.AppendChild(target.OwnerDocument.CreateTextNode(node.Value));
					continue;
				}
				switch (e.LocalName)
				{
					case "p": Add(target, "para", e, imageCache); break;
					case "h1": case "h2": case "h3": case "h4": case "h5":
						// The heading level carries over: h3 becomes renderas="sect3". h6 falls to
						// the default branch and is unwrapped.
						Add(target, "bridgehead", e, imageCache).SetAttribute("renderas", "sect" + e.LocalName.Substring(1));
						break;
					case "pre": Add(target, "programlisting", e, imageCache); break;
					case "strong": case "b": Add(target, "emphasis", e, imageCache).SetAttribute("role", "strong"); break;
					case "em": case "i": Add(target, "emphasis", e, imageCache); break;
					case "u": Add(target, "emphasis", e, imageCache).SetAttribute("role", "underline"); break;
					case "sup": Add(target, "superscript", e, imageCache); break;
					case "sub": Add(target, "subscript", e, imageCache); break;
					case "code": Add(target, "code", e, imageCache); break;
					case "ul": Add(target, "itemizedlist", e, imageCache); break;
					case "ol":
						XmlElement list = Add(target, "orderedlist", e, imageCache);
						// GetAttribute returns "" when the attribute is absent. A missing or
						// unlisted type gives -1 and no numeration; a listed one takes the entry
						// at the same position in Numerations.
						int type = Array.IndexOf(DocBookConvert.ListTypes, e.GetAttribute("type"));
						if (type >= 0)
							list.SetAttribute("numeration", DocBookConvert.Numerations[type]);
						break;
					case "li": case "blockquote":
						// These two elements go through WriteBlocks, so loose text inside them
						// gets its own para.
						XmlElement block = (XmlElement)target.AppendChild(target.OwnerDocument.CreateElement(e.LocalName == "li" ? "listitem" : "blockquote", DocBookNs));
						WriteBlocks(block, e, imageCache);
						break;
					case "table": Add(target, "informaltable", e, imageCache); break;
					case "colgroup": case "thead": case "tbody": case "tr": case "td": case "th":
						Add(target, e.LocalName, e, imageCache);
						break;
					case "col":
						Add(target, "col", e, imageCache).SetAttribute("width", e.GetAttribute("width"));
						break;
					case "topiclink": case "a":
						XmlElement link = Add(target, "link", e, imageCache);
						// A non-empty linkend wins over href. The href is stored in the XLink
						// namespace.
						if (e.GetAttribute("linkend").Length > 0)
							link.SetAttribute("linkend", e.GetAttribute("linkend"));
						else
							link.SetAttribute("href", XLinkNs, e.GetAttribute("href"));
						break;
					case "br":
						// A line break becomes an empty "lb" processing instruction.
						target.AppendChild(target.OwnerDocument.CreateProcessingInstruction("lb", ""));
						break;
					case "img":
						WriteImage(target, e, imageCache);
						break;
					case "span":
						if (e.GetAttribute("class") == "field")
							target.AppendChild(target.OwnerDocument.CreateProcessingInstruction("twfield", "name=\"" + e.GetAttribute("fieldtype") + "\" description=\"" + e.GetAttribute("title") + "\""));
						else
							WriteNodes(target, e, imageCache);
						break;
					case "div":
						if (e.GetAttribute("class") == "othertitle")
						{
							XmlElement title = Add(target, "bridgehead", e, imageCache);
							title.SetAttribute("renderas", "other");
							title.SetAttribute("otherrenderas", "title");
						}
						else
						{
							WriteNodes(target, e, imageCache);
						}
						break;
					default:
						WriteNodes(target, e, imageCache);
						break;
				}
			}
		}

		private static XmlElement Add(XmlElement target, string name, XmlElement source, ImageCache imageCache)
		{
			// The element is appended before its children are converted, and it is returned so
			// that callers can add attributes.
			XmlElement element = (XmlElement)target.AppendChild(target.OwnerDocument.CreateElement(name, DocBookNs));
			WriteNodes(element, source, imageCache);
			return element;
		}

		/// <summary>
		/// An image in the cache folder is referred to by its file name (the image id); another
		/// local file is first copied into the cache.
		/// </summary>
		private static void WriteImage(XmlElement target, XmlElement img, ImageCache imageCache)
		{
			XmlDocument doc = target.OwnerDocument;
			string fileref = img.GetAttribute("src");
			Uri uri;
			// Only an absolute file URI is resolved. A relative or http src is kept as the fileref
			// unchanged, and so is a file path that does not exist.
			if (Uri.TryCreate(fileref, UriKind.Absolute, out uri) && uri.IsFile)
			{
				string path = uri.LocalPath;
				// Compares the image's folder with the full cache path minus any trailing
				// separator. For example, if the cache resolves to C:\work\cache\ and the image is
				// C:\work\cache\a1.png, the fileref becomes "a1.png".
				if (Path.GetDirectoryName(path) == Path.GetFullPath(imageCache.CacheFolder).TrimEnd(Path.DirectorySeparatorChar))
				{
					fileref = Path.GetFileName(path);
				}
				else if (File.Exists(path))
				{
					using (Image image = Image.FromFile(path))
					{
						// The fileref becomes whatever PutImage returns. The loaded image is
						// disposed once it is cached.
						fileref = imageCache.PutImage(image, Path.GetFileName(path), "Imported Images");
					}
				}
			}
			XmlElement media = (XmlElement)target.AppendChild(doc.CreateElement("mediaobject", DocBookNs));
			XmlElement data = (XmlElement)media.AppendChild(doc.CreateElement("imageobject", DocBookNs)).AppendChild(doc.CreateElement("imagedata", DocBookNs));
			data.SetAttribute("fileref", fileref);
			// A style of "width: 200px; height:100px" gives width="200px" and depth="100px". An
			// empty style, or a part without exactly one colon, is skipped.
			foreach (string part in img.GetAttribute("style").Split(';'))
			{
				string[] rule = part.Split(':');
				if (rule.Length == 2 && (rule[0].Trim() == "width" || rule[0].Trim() == "height"))
					data.SetAttribute(rule[0].Trim() == "width" ? "width" : "depth", rule[1].Trim());
			}
			if (img.GetAttribute("alt").Length > 0)
				media.AppendChild(doc.CreateElement("textobject", DocBookNs)).AppendChild(doc.CreateElement("phrase", DocBookNs)).InnerText = img.GetAttribute("alt");
		}
	}
}
