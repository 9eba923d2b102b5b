/*
 * Holds the annotations of one documented item and converts them between comment text and DocBook.
 * An annotation block has an optional title, fragments keyed by section role, and fragments for
 * listed sub-items keyed by listing type, item name and role. The Parse methods turn comment text
 * in one of several CommentModel formats into a DocBookFragment. Depending on the model, the text
 * goes through HTML conversion, a regex pass for JavaDoc inline tags, an XSLT for XML comments, or
 * a line-based paragraph builder for plain text. The Format and Write methods go the other way:
 * WriteContentTo serializes the block as a DocBook 5.0 article, which is re-read and run through
 * the embedded stylesheet for the target model, while ProcessAnnotationsFromXml reads the
 * Annotation and Item element format written by WriteItemAnnotations back into a list of
 * Annotation objects filtered by layout settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
	public class AnnotationBlock
	{
		/// <summary>
		/// Null means no title; IsEmpty and both Write...Annotations methods treat any non-null
		/// value, even an empty string, as a title.
		/// </summary>
		private string mTitle;
		/// <summary>
		/// Maps a section role to its fragment; WriteContentTo emits one DocBook section per entry,
		/// with the key as its role.
		/// </summary>
		private Dictionary<string,DocBookFragment> mSectionAnnotations;
		/// <summary>
		/// Nested as listing type, then item name, then annotation role, matching the section,
		/// title and sub-section nesting that WriteContentTo writes.
		/// </summary>
		private Dictionary<string,Dictionary<string,Dictionary<string,DocBookFragment>>> mListingAnnotations;

		public string Title
		{
			get 
			{
				return mTitle;
			}
			set
			{
				mTitle = value;
			}
		}

		#region Constructors

		public AnnotationBlock()
		{
			this.mSectionAnnotations = new Dictionary<string,DocBookFragment>();
			this.mListingAnnotations = new Dictionary<string, Dictionary<string, Dictionary<string,DocBookFragment>>>();
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Binds the prefix "d" to the DocBook 5 namespace; the XPath queries and namespace URI
		/// lookups in this class go through the manager built here.
		/// </summary>
		private static XmlNamespaceManager InitializeNamespaceManager()
		{
			XmlNamespaceManager mgr = new XmlNamespaceManager(new NameTable());
			mgr.AddNamespace("d","http://docbook.org/ns/docbook");
			return mgr;
		}

		#endregion

		#region Public Properties

		public Dictionary<string,DocBookFragment> SectionAnnotations
		{
			get
			{
				return this.mSectionAnnotations;
			}
			set
			{
				this.mSectionAnnotations = value;
			}
		}

		/// <summary>
		/// There is no setter, so callers fill listings by changing the returned dictionary in
		/// place.
		/// </summary>
		public Dictionary<string,Dictionary<string,Dictionary<string,DocBookFragment>>> ListingAnnotations
		{
			get
			{
				return this.mListingAnnotations;
			}
		}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Dispatches on the comment model; Html and XHTML share one parser, and any model outside
		/// the listed cases throws InvalidOperationException.
		/// </summary>
		public static DocBookFragment ParseXml(string xml, CommentModel model)
		{
			switch (model)
			{
				case CommentModel.Html:
				case CommentModel.XHTML:
					return AnnotationBlock.ParseHtml(xml);
				case CommentModel.HtmlEncoded:
					return AnnotationBlock.ParseHtmlEncoded(xml);
				case CommentModel.JavaDoc:
					return AnnotationBlock.ParseJavaDoc(xml);
				case CommentModel.JavaDocEncoded:
					return AnnotationBlock.ParseJavaDocEncoded(xml);
				case CommentModel.PlainText:
					return AnnotationBlock.ParsePlainText(xml);
				case CommentModel.XmlComments:
					return AnnotationBlock.ParseXmlComments(xml);
				default:
					throw new InvalidOperationException("Invalid comment model.");
			}
		}

		public static DocBookFragment ParseHtmlEncoded(string xml)
		{
			// "&amp;" is decoded last so that a doubly escaped entity is unescaped only once. For
			// example, "&amp;lt;" becomes "&lt;" and not "<".
			return AnnotationBlock.ParseHtml(xml.Replace("&lt;","<").Replace("&gt;",">").Replace("&quot;","\"")
				.Replace("&apos;","'").Replace("&amp;","&"));
		}

		public static DocBookFragment ParseHtml(string xml)
		{
			// Null, empty or all-whitespace input returns the shared empty fragment without
			// calling the converter.
			if (xml == null || xml.Trim().Length == 0) 
				return DocBookFragment.Empty;
			xml = xml.Trim();
			XmlDocument doc = NormalizeHtmlComments(xml);
			// Only the child nodes of the DocBook section whose role is comments become the
			// fragment; if loading failed, the document is empty and so is the node list.
			DocBookFragment fragment = new DocBookFragment(doc.SelectNodes("//d:section[@role = 'comments']/node()",mNsMgr));
			return fragment;
		}

		public static DocBookFragment ParseJavaDocEncoded(string xml)
		{
			return AnnotationBlock.ParseJavaDoc(xml.Replace("&lt;","<").Replace("&gt;",">").Replace("&quot;","\"")
				.Replace("&apos;","'").Replace("&amp;","&"));
		}

		/// <summary>
		/// Works like ParseHtml except that JavaDoc inline tags are rewritten before the HTML
		/// conversion.
		/// </summary>
		public static DocBookFragment ParseJavaDoc(string xml)
		{
			if (xml == null || xml.Trim().Length == 0) 
				return DocBookFragment.Empty;
			xml = xml.Trim();
			XmlDocument doc = NormalizeJavaDocComments(xml);
			DocBookFragment fragment = new DocBookFragment(doc.SelectNodes("//d:section[@role = 'comments']/node()",mNsMgr));
			return fragment;
		}

		public static DocBookFragment ParseXmlComments(string xml)
		{
			// Unlike the HTML and JavaDoc paths, the text is not trimmed before it is normalized.
			if (xml == null || xml.Trim().Length == 0) 
				return DocBookFragment.Empty;
			XmlDocument doc = NormalizeXmlComments(xml);
			// The stylesheet output is read from the section with role remarks, not comments.
			DocBookFragment fragment = new DocBookFragment(doc.SelectNodes("//d:section[@role = 'remarks']/node()",mNsMgr));
			return fragment;
		}

		public static DocBookFragment ParsePlainText(string xml)
		{
			// The namespace URI comes from the shared manager so the section written below matches
			// the "d" prefix used in the final XPath.
			string ns = mNsMgr.LookupNamespace("d");
			if (xml == null || xml.Trim().Length == 0) 
				return DocBookFragment.Empty;
			StringWriter sw = new StringWriter();
			XmlTextWriter xtw = new XmlTextWriter(sw);
			xtw.WriteStartElement("d","section",ns);
			xtw.WriteAttributeString("xmlns",ns);
			xtw.WriteAttributeString("role","comments");
			// Trimming is on, so each line is stripped and runs of spaces collapse before the text
			// is split into paragraphs.
			string text = NormalizePlainTextComments(xml,true);
			string[] lines = text.Split(new Char[]{'\n'});
			if (lines.Length > 0)
			{
				xtw.WriteStartElement("d","para",ns);
				bool first = true;
				// A non-empty line goes into the current para, with an lb processing instruction
				// before every line but the first; an empty line closes the para and opens a new
				// one. For example, "one\ntwo\n\nthree" gives a para holding one, lb, two, and
				// then a para holding three. Each further blank line in a row adds another empty
				// para.
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i].Trim();
					if (line.Length > 0)
					{
						if (first == false) 
							xtw.WriteProcessingInstruction("lb",null);
						xtw.WriteString(line);
						first = false;
					}
					else
					{
						xtw.WriteEndElement();
						xtw.WriteStartElement("d","para",ns);
						first = true;
					}
				}
				// Closes the last open para and then the section, so the string parsed below is
				// one complete element.
				xtw.WriteEndElement();
				xtw.WriteEndElement();
				xtw.Close();
				sw.Close();
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(sw.ToString());
				DocBookFragment fragment = new DocBookFragment(doc.SelectNodes("//d:section[@role = 'comments']/node()",mNsMgr));
				return fragment;
			}
			return DocBookFragment.Empty;
		}

		private static XmlDocument NormalizeHtmlComments(string comments)
		{
			// CRLF and lone CR become LF first, so later steps see only one kind of line break.
			comments = comments.Replace("\r\n","\n").Replace("\r","\n");
			XmlDocument doc = new XmlDocument();
			try
			{
				// The text is wrapped in a body element so that a comment with several top-level
				// nodes, or with bare text, has a single root for the converter.
				string wrappedComments = HtmlUtility.ConvertHtmlToDocBookFragment("<body>" + comments + "</body>");
				doc.LoadXml(wrappedComments);
			}
			catch (System.Xml.XmlException)
			{
			}
			// If loading throws XmlException, the empty document is returned, and the caller then
			// yields an empty fragment.
			return doc;
		}

		private static XmlDocument NormalizeJavaDocComments(string comments)
		{
			comments = comments.Replace("\r\n","\n").Replace("\r","\n");
			XmlDocument doc = new XmlDocument();

			// {@link target label} becomes an HTML anchor; for example, "{@link Foo#bar the bar
			// method}" yields <a href='Foo#bar'>the bar method</a>. The pattern needs whitespace
			// right after "link", so linkplain tags are left for the next line.
			comments = Regex.Replace(comments,"({@link\\s+([^\\s]*)\\s+([^}]*)})",@"<a href='$2'>$3</a>");
			comments = Regex.Replace(comments,"({@linkplain\\s+([^\\s]*)\\s+([^}]*)})",@"<a href='$2'>$3</a>");
			// Any remaining inline tag keeps only the text after its first whitespace, so "{@code
			// x}" becomes "x" and a target-only "{@link Foo}" becomes "Foo". It has to run after
			// the two link rules, or it would strip their targets.
			comments = Regex.Replace(comments,"({@[^\\s]*\\s+([^}]*)})","$2");
			try
			{
				string wrappedComments = HtmlUtility.ConvertHtmlToDocBookFragment("<body>" + comments + "</body>");
				doc.LoadXml(wrappedComments);
			}
			catch (System.Xml.XmlException)
			{
			}
			return doc;
		}

		private static string NormalizePlainTextComments(string comments, bool trimLines)
		{
			// Null gives an empty string; the whole text is trimmed before line endings are
			// unified, so leading and trailing blank lines disappear.
			if (comments == null) 
				return string.Empty;
			StringBuilder builder = new StringBuilder();
			comments = comments.Trim();
			comments = comments.Replace("\r\n","\n").Replace("\r","\n");
			string[] lines = comments.Split(new Char[]{'\n'});
			for (int l = 0; l < lines.Length; l++)
			{
				string line = (trimLines == true) ? lines[l].Trim() : lines[l];
				char[] chars = line.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					char c = chars[i];
					// With trimming on, a space is skipped when the next character is also a
					// space, so a run keeps only its last space: "a   b" becomes "a b". With
					// trimming off, every character passes this test.
					if (trimLines == false || c != ' ' || i >= chars.Length - 1 || chars[i+1] != ' ')
					{
						// Characters with codes 0 through 8 are dropped; tab (9) and every higher
						// code are kept.
						if (c > 8) builder.Append(c);
					}
				}
				// The LF is added between lines but not after the last one, so the line count is
				// preserved.
				if (l + 1 < lines.Length) 
					builder.Append("\n");
			}
			return builder.ToString();
		}

		private static XmlDocument NormalizeXmlComments(string comments)
		{
			comments = comments.Replace("\r\n","\n").Replace("\r","\n");
			// Entities are decoded only when the whole text starts out entity-encoded. Text that
			// mixes real tags with "&lt;" keeps its entities.
			if (comments.Trim().StartsWith("&lt;") == true)
				comments = comments.Replace("&lt;","<").Replace("&gt;",">").Replace("&quot;","\"")
					.Replace("&apos;","'").Replace("&amp;","&");
			StringWriter writer = new StringWriter();
			// The text is wrapped in a remarks root so the XmlCommentsToDocBook stylesheet sees a
			// single document element.
			StringReader reader = new StringReader("<remarks>" + comments + "</remarks>");
			try
			{
				XmlTextReader xmlReader = new XmlTextReader(reader);
				XmlTextWriter xmlWriter = new XmlTextWriter(writer);
				mConvertXmlTransform.Transform(xmlReader,xmlWriter);
				xmlWriter.Close();
				xmlReader.Close();
			}
			catch (System.Xml.XmlException)
			{
				//ignore
				return new XmlDocument();
			}
			finally
			{
				// This finally block runs on the success path and also on the early return from
				// the catch.
				writer.Close();
				reader.Close();
			}
			string transformedComments = writer.ToString();
			XmlDocument doc = new XmlDocument();
			// Parsing the transformed output happens outside the try, so an XmlException here
			// reaches the caller.
			doc.LoadXml(transformedComments);
			return doc;
		}

		private static XslCompiledTransform LoadTransform(string stylesheet)
		{
			XslCompiledTransform xslTransform = new XslCompiledTransform();
			Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// The resource name is the namespace prefix plus the stylesheet file name.
			Stream stream = thisAssembly.GetManifestResourceStream("Jaltetor.TechWriter.Common." + stylesheet);
			// XsltSettings(false, true) disables the XSLT document() function and enables embedded
			// script blocks.
			XsltSettings settings = new XsltSettings(false,true);
			xslTransform.Load(new XmlTextReader(stream),settings,null);
			stream.Close();
			return xslTransform;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Serializes the whole block with WriteContentTo, parses that string back with a reader,
		/// and feeds it to the stylesheet for the model. The output is an indented fragment with a
		/// one-space indent and CRLF line breaks, and Fragment conformance lets the stylesheet emit
		/// several top-level nodes or bare text. XHTML is not among the cases here, so it throws
		/// like an unknown model.
		/// </summary>
		public string Format(CommentModel model)
		{
			StringWriter sw = new StringWriter();
			XmlWriter writer = new XmlTextWriter(sw);
			this.WriteContentTo(writer);
			writer.Close();
			sw.Close();

			StringReader sr = new StringReader(sw.ToString());
			XmlTextReader reader1 = new XmlTextReader(sr);

			sw = new StringWriter();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.IndentChars = " ";
			settings.Indent = true;
			settings.NewLineChars = "\r\n";
			settings.OmitXmlDeclaration = true;
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			writer = XmlWriter.Create(sw,settings);
			switch (model)
			{
				case CommentModel.Html:
				case CommentModel.HtmlEncoded:
					this.ToHtml(writer,reader1);
					break;
				case CommentModel.JavaDoc:
				case CommentModel.JavaDocEncoded:
					this.ToJavaDoc(writer,reader1);
					break;
				case CommentModel.XmlComments:
					this.ToXmlComments(writer,reader1);
					break;
				case CommentModel.PlainText:
                    this.ToPlainText(writer, reader1);
					break;
				default:
					throw new InvalidOperationException("Invalid comment model.");
			}
			writer.Close();
			sw.Close();
			return sw.ToString();
		}

		/// <summary>
		/// Formats one fragment instead of the whole block: it is wrapped in an article with a
		/// single section whose role is annotation, then transformed straight into the caller's
		/// writer, which is left open. This overload accepts XHTML as HTML.
		/// </summary>
		public void FormatToXml(XmlWriter writer, DocBookFragment annotation, CommentModel model)
		{
			StringWriter sw = new StringWriter();
			XmlWriter writer2 = new XmlTextWriter(sw);
			this.WriteContentTo(writer2,annotation);
			writer2.Close();
			sw.Close();

			StringReader sr = new StringReader(sw.ToString());
			XmlTextReader reader1 = new XmlTextReader(sr);

			switch (model)
			{
				case CommentModel.Html:
				case CommentModel.XHTML:
				case CommentModel.HtmlEncoded:
					this.ToHtml(writer,reader1);
					break;
				case CommentModel.JavaDoc:
				case CommentModel.JavaDocEncoded:
					this.ToJavaDoc(writer,reader1);
					break;
				case CommentModel.XmlComments:
					this.ToXmlComments(writer,reader1);
					break;
				case CommentModel.PlainText:
					this.ToPlainText(writer,reader1);
					break;
				default:
					throw new InvalidOperationException("Invalid comment model.");
			}
		}

		/// <summary>
		/// Works like Format but writes the whole transformed block into the caller's writer
		/// instead of returning a string; XHTML throws here.
		/// </summary>
		public void FormatToXml(XmlWriter writer, CommentModel model)
		{
			StringWriter sw = new StringWriter();
			XmlWriter writer2 = new XmlTextWriter(sw);
			this.WriteContentTo(writer2);
			writer2.Close();
			sw.Close();

			StringReader sr = new StringReader(sw.ToString());
			XmlTextReader reader1 = new XmlTextReader(sr);

			switch (model)
			{
				case CommentModel.Html:
				case CommentModel.HtmlEncoded:
					this.ToHtml(writer,reader1);
					break;
				case CommentModel.JavaDoc:
				case CommentModel.JavaDocEncoded:
					this.ToJavaDoc(writer,reader1);
					break;
				case CommentModel.XmlComments:
					this.ToXmlComments(writer,reader1);
					break;
				case CommentModel.PlainText:
                    this.ToPlainText(writer, reader1);
					break;
				default:
					throw new InvalidOperationException("Invalid comment model.");
			}
		}

		public void ToHtml(XmlWriter writer, XmlTextReader reader)
		{
			mConvertToHtmlTransform.Transform(reader,null,writer);
		}

		public void ToJavaDoc(XmlWriter writer, XmlTextReader reader)
		{
			mConvertToJavaDocTransform.Transform(reader,null,writer);
		}

		public void ToXmlComments(XmlWriter writer, XmlTextReader reader)
		{
			mConvertToXmlTransform.Transform(reader,null,writer);
		}

        public void ToPlainText(XmlWriter writer, XmlTextReader reader)
        {
            // The plain-text stylesheet writes to a TextWriter; its result is then written as one
            // escaped string node, so markup-like characters stay as text in the caller's XML.
            StringWriter sw = new StringWriter();
			mConvertToTextTransform.Transform(reader,null,sw);
            sw.Close();
            writer.WriteString(sw.ToString());
        }

		#endregion

		public static AnnotationBlock ImportItemAnnotations(XPathNavigator navigator, CommentModel commentModel)
		{
			AnnotationBlock block = new AnnotationBlock();

			XPathNodeIterator annotationIter = navigator.Select("Annotation");
			while (annotationIter.MoveNext()) 
			{
			}

			XPathNodeIterator listingIter = navigator.Select("Item");
			while (listingIter.MoveNext()) 
			{
			}

			return block;
		}


		/// <summary>
		/// Writes the element format that ProcessAnnotationsFromXml reads. That format holds a
		/// Title Annotation with raw text, one Annotation per section role with formatted content,
		/// and one Item element with name and type for each listed item, containing its own
		/// Annotation children.
		/// </summary>
		public void WriteItemAnnotations(XmlWriter writer, string itemName, string itemType, CommentModel commentModel)
		{
			if (this.Title != null)
			{
				writer.WriteStartElement("Annotation");
				writer.WriteAttributeString("type","Title");
				writer.WriteString(this.Title);
				writer.WriteEndElement();
			}
			foreach (string key in this.SectionAnnotations.Keys)
			{
				writer.WriteStartElement("Annotation");
				writer.WriteAttributeString("type",key);
				this.FormatToXml(writer, this.SectionAnnotations[key],commentModel);
				writer.WriteEndElement();
			}
			foreach (string listType in this.ListingAnnotations.Keys)
			{
				Dictionary<string,Dictionary<string,DocBookFragment>> listingType = mListingAnnotations[listType];
				foreach (string listName in listingType.Keys)
				{
					Dictionary<string,DocBookFragment> map = listingType[listName];
					// Items with no annotations are skipped, so an empty map leaves no Item
					// element.
					if (map.Count > 0)
					{
						writer.WriteStartElement("Item");
						writer.WriteAttributeString("name",listName);
						writer.WriteAttributeString("type",listType);
						foreach (string annotationType in map.Keys)
						{
							writer.WriteStartElement("Annotation");
							writer.WriteAttributeString("type",annotationType);
							DocBookFragment annotation = map[annotationType];
							this.FormatToXml(writer,annotation,commentModel);
							writer.WriteEndElement();
						}
						writer.WriteEndElement();
					}
				}
			}
		}

		/// <summary>
		/// Writes the same title and section annotations as WriteItemAnnotations but leaves out
		/// listings.
		/// </summary>
		public void WriteSummaryAnnotations(XmlWriter writer, string summaryType, CommentModel commentModel)
		{
			if (this.Title != null)
			{
				writer.WriteStartElement("Annotation");
				writer.WriteAttributeString("type","Title");
				writer.WriteString(this.Title);
				writer.WriteEndElement();
			}
			foreach (string key in this.SectionAnnotations.Keys)
			{
				writer.WriteStartElement("Annotation");
				writer.WriteAttributeString("type",key);
				this.FormatToXml(writer,this.SectionAnnotations[key],commentModel);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// A non-null title or any section entry makes the block non-empty. Listings count only
		/// when some item has at least one annotation, so listing entries whose maps are empty
		/// still leave the block empty.
		/// </summary>
		public bool IsEmpty()
		{
			if (this.Title != null || this.SectionAnnotations.Keys.Count > 0) 
				return false;
			foreach (string listType in this.ListingAnnotations.Keys)
			{
				Dictionary<string,Dictionary<string,DocBookFragment>> listingType = mListingAnnotations[listType];
				foreach (string listName in listingType.Keys)
				{
					Dictionary<string,DocBookFragment> map = listingType[listName];
					if (map.Keys.Count > 0)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Wraps one fragment in a DocBook 5.0 article and a section with role annotation, which is
		/// the shape the output stylesheets read; a null fragment throws ArgumentNullException
		/// before anything is written.
		/// </summary>
		public void WriteContentTo(XmlWriter writer, DocBookFragment annotation)
		{
			if (annotation == null) throw new ArgumentNullException("annotation");
			string docBookNs = mNsMgr.LookupNamespace("d");
			writer.WriteStartElement("article",docBookNs);
			writer.WriteAttributeString("xmlns",docBookNs);
			writer.WriteAttributeString("version","5.0");
			writer.WriteStartElement("section",docBookNs);
			writer.WriteAttributeString("role","annotation");
			annotation.WriteContentTo(writer);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one section per section role, then, for each listed item, a section whose role is
		/// the listing type, with the item name as its title and one nested section per annotation
		/// role. The title is not written, and items with empty maps still get a section.
		/// </summary>
		public void WriteContentTo(XmlWriter writer)
		{
			string docBookNs = mNsMgr.LookupNamespace("d");
			writer.WriteStartElement("article",docBookNs);
			writer.WriteAttributeString("xmlns",docBookNs);
			writer.WriteAttributeString("version","5.0");
			foreach (string sectionRole in mSectionAnnotations.Keys)
			{
				writer.WriteStartElement("section",docBookNs);
				writer.WriteAttributeString("role",sectionRole);
				DocBookFragment annotation = mSectionAnnotations[sectionRole];
				annotation.WriteContentTo(writer);
				writer.WriteEndElement();
			}
			foreach (string itemType in mListingAnnotations.Keys)
			{
				Dictionary<string,Dictionary<string,DocBookFragment>> annotationMap = mListingAnnotations[itemType];
				foreach (string itemName in annotationMap.Keys)
				{
					Dictionary<string,DocBookFragment> item = annotationMap[itemName];
					writer.WriteStartElement("section",docBookNs);
					writer.WriteAttributeString("role",itemType);
					writer.WriteElementString("title",docBookNs,itemName);
					foreach (string itemRole in item.Keys)
					{
						writer.WriteStartElement("section",docBookNs);
						writer.WriteAttributeString("role",itemRole);
						DocBookFragment annotation = item[itemRole];
						annotation.WriteContentTo(writer);
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Merges the Annotation and Item elements under the navigator into the annotation list for
		/// one item. Settings are keyed by their UserDefined name when PropertyType is UserDefined
		/// and by PropertyType otherwise; Dictionary.Add throws ArgumentException if two settings
		/// share a key.
		/// </summary>
		public static void ProcessAnnotationsFromXml(List<Annotation> annotations, XPathNavigator navigator, 
			List<LayoutSetting> settings, OrderedDictionary<string,LayoutProperty> properties, CommentModel commentModel,
			string itemType, string itemName, bool discardExisting, bool ignoreBlanks)
		{
			Dictionary<string,LayoutSetting> settingMap = new Dictionary<string,LayoutSetting>();
			foreach (LayoutSetting setting in settings) 
			{
				if (setting.PropertyType == "UserDefined")
					settingMap.Add(setting.UserDefined,setting);
				else
					settingMap.Add(setting.PropertyType,setting);
			}
			if (discardExisting == true)
			{
				// The loop walks backwards so RemoveAt does not shift entries not yet visited;
				// both the item's own annotations and those of its listed children are dropped.
				for (int i = annotations.Count - 1; i >= 0; i--)
				{
					Annotation annotation = annotations[i];
					if ((annotation.ItemName == itemName && annotation.ItemType == itemType) ||
						(annotation.ParentName == itemName && annotation.ParentType == itemType)) 
						annotations.RemoveAt(i);
				}
			}
			// Work continues on a dictionary so that later entries with the same key replace
			// earlier ones; the list is rebuilt from it at the end, in the dictionary's
			// enumeration order.
			Dictionary<string,Annotation> annotationMap = Annotation.ListToDictionary(annotations);
			LoadAnnotationsFromXml(annotationMap,navigator,itemType,itemName,null,null,
				commentModel,ignoreBlanks,settingMap,properties);
			XPathNodeIterator annotationIter = navigator.Select("Item");
			while (annotationIter.MoveNext()) 
			{
				// MoveToAttribute moves the iterator's current node onto the attribute, so
				// MoveToParent must return to the Item element before the name attribute or the
				// child Annotations are read.
				if (annotationIter.Current.MoveToAttribute("type",string.Empty) == true)
				{
					string listType = annotationIter.Current.Value;
					annotationIter.Current.MoveToParent();
					// Items whose type has no layout setting, or that lack a name attribute, are
					// ignored.
					if (settingMap.ContainsKey(listType) == true && annotationIter.Current.MoveToAttribute("name",string.Empty) == true)
					{
						string listName = annotationIter.Current.Value;
						annotationIter.Current.MoveToParent();
						// Child annotations are filtered by the nested settings of the listing
						// setting and looked up in the nested properties of the matching layout
						// property.
						Dictionary<string,LayoutSetting> itemSettingMap = new Dictionary<string,LayoutSetting>();
						foreach (LayoutSetting setting in settingMap[listType].Settings) 
						{
							if (setting.PropertyType == "UserDefined")
								itemSettingMap.Add(setting.UserDefined,setting);
							else
								itemSettingMap.Add(setting.PropertyType,setting);
						}

						LoadAnnotationsFromXml(annotationMap,annotationIter.Current,listType,listName,itemType,itemName,
							commentModel,ignoreBlanks,itemSettingMap,properties[settingMap[listType].PropertyType].Properties);
					}
				}
			}
			annotations.Clear();
			annotations.AddRange(annotationMap.Values);
		}

		/// <summary>
		/// Adds one Annotation per Annotation child that has a type attribute; a null parentType
		/// builds a top-level annotation, and otherwise the annotation is tied to the parent item.
		/// </summary>
		private static void LoadAnnotationsFromXml(Dictionary<string,Annotation> annotations, XPathNavigator navigator,
			string itemType, string itemName, string parentType, string parentName, 
			CommentModel commentModel, bool ignoreBlanks, Dictionary<string,LayoutSetting> settingMap, OrderedDictionary<string,LayoutProperty> properties)
		{
			XPathNodeIterator annotationIter = navigator.Select("Annotation");
			while (annotationIter.MoveNext()) 
			{
				if (annotationIter.Current.MoveToAttribute("type",string.Empty) == true)
				{
					string annotationName = annotationIter.Current.Value;
					annotationIter.Current.MoveToParent();
					Annotation annotation = (parentType == null) ? new Annotation(itemType, itemName,annotationName) :
						new Annotation(itemType, itemName, parentType, parentName,annotationName);
                    // Title is accepted whatever the settings say and is stored as plain text
                    // taken from the parsed fragment's inner text; when ignoreBlanks is set, an
                    // empty or whitespace title is skipped.
                    if (annotationName == "Title")
                    {
                        DocBookFragment xml = ParseXml(annotationIter.Current.InnerXml, commentModel);
                        annotation.Text = xml.InnerText;
                        if (!ignoreBlanks || !string.IsNullOrWhiteSpace(annotation.Text))
                        {
                            // Remove followed by Add replaces any annotation with the same key, so
                            // the last matching element in the document wins.
                            if (annotations.ContainsKey(annotation.Key) == true)
                                annotations.Remove(annotation.Key);
                            annotations.Add(annotation.Key, annotation);
                        }
                    }
                    else if (settingMap.ContainsKey(annotationName) == true)
				    {
					    // Any other type is kept only if a layout setting exists for it; when
					    // ignoreBlanks is set, fragments with no nodes are skipped.
					    LayoutProperty property = properties[settingMap[annotationName].PropertyType];
                        annotation.Xml = ParseXml(annotationIter.Current.InnerXml, commentModel);
					    if (ignoreBlanks == false || annotation.Xml.Nodes.Count > 0)
					    {
						    if (annotations.ContainsKey(annotation.Key) == true)
							    annotations.Remove(annotation.Key);
						    annotations.Add(annotation.Key,annotation);
					    }
				    }
				}
			}
		}

		#region Private Static Variables

		/// <summary>
		/// Static initializers run in textual order on first use of the type. The transforms below
		/// are embedded resources named "Jaltetor.TechWriter.Common." plus the file name. If any one
		/// fails to load, the type initializer fails, and every later use of AnnotationBlock throws
		/// TypeInitializationException.
		/// </summary>
		private static XmlNamespaceManager mNsMgr = InitializeNamespaceManager();
		/// <summary>
		/// Turns XML comment text wrapped in remarks into DocBook for NormalizeXmlComments; the
		/// four transforms after it render DocBook articles for ToHtml, ToJavaDoc, ToXmlComments
		/// and ToPlainText.
		/// </summary>
		private static XslCompiledTransform mConvertXmlTransform = 
			LoadTransform("XmlCommentsToDocBook.xslt");
		private static XslCompiledTransform mConvertToHtmlTransform = 
			LoadTransform("DocBookFragmentToHtml.xslt");
		private static XslCompiledTransform mConvertToJavaDocTransform = 
			LoadTransform("DocBookFragmentToJavaDoc.xslt");
		private static XslCompiledTransform mConvertToXmlTransform = 
			LoadTransform("DocBookFragmentToXmlComments.xslt");
        private static XslCompiledTransform mConvertToTextTransform =
            LoadTransform("DocBookFragmentToPlainText.xslt");
		#endregion
	}
}
