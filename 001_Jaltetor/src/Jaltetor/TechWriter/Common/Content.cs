using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;


namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Base for content generators. Each instance tracks the ids it defines and the ids it
	/// references, so VerifyReferences can catch dangling links once mapping is done.
	/// </summary>
	public abstract class Content
	{
		private string mName;
		[NonSerialized()]
		private ISettings mSettings;
		private Dictionary<string, string> mIds;
		private Dictionary<string, string> mIdRefs;
		private string mTitle;
		private Project mProject;
		private string mImageFolder;
		private string mSource;
		private bool mAutonumberTopics;
		protected internal string mSubtopicId;
		

		public Content()
		{
			mIds = new Dictionary<string, string>();
			mIdRefs = new Dictionary<string, string>();
		}

		public Content(Project project) : this()
		{
			mProject = project;
		}


		/// <summary>
		/// Implementations write the mapped sources into the given writer; the link and cell
		/// helpers below emit DocBook-style elements for them. Content that has no sources of
		/// its own writes nothing.
		/// </summary>
		public virtual void Map(List<Source> sources, XmlWriter writer)
		{
		}

		/// <summary>
		/// Must be deterministic: GenerateId and GenerateIdRef only match when the same name and
		/// type give the same string.
		/// </summary>
		public virtual string GenerateItemId(string itemName, string itemType)
		{
			return Common.Source.EncodeTopic(itemType) + "." + Common.Source.EncodeTopic(itemName);
		}

		[XmlIgnore]
		[Browsable(false)]
		public Project Project
		{
			get { return mProject; }
		}

		/// <summary>
		/// The language text by key (headings, titles, messages).
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public virtual SortedDictionary<string, string> TextMap
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// The name of the source the content documents.
		/// </summary>
		public virtual string Source
		{
			get { return mSource; }
			set { mSource = value; }
		}

		/// <summary>
		/// The folder the images of the project are read from.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public string ImageFolder
		{
			get { return mImageFolder; }
			set { mImageFolder = value; }
		}

		/// <summary>
		/// Whether the published topics are numbered.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public bool AutonumberTopics
		{
			get { return mAutonumberTopics; }
			set { mAutonumberTopics = value; }
		}

		/// <summary>
		/// Writes the topic of an item and returns its id.
		/// </summary>
		public virtual string GenerateItemTopic(XmlWriter writer, Source source, IDescribable item, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			throw new NotSupportedException("This content has no item topics.");
		}

		/// <summary>
		/// Writes the summary topic of an item type and returns its id.
		/// </summary>
		public virtual string GenerateSummaryTopic(XmlWriter writer, Source source, string itemType, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			throw new NotSupportedException("This content has no summary topics.");
		}

		/// <summary>
		/// Writes the item's topic with only the section of the layout setting subtopicId, under
		/// the subtopic's id: the layout generator reads mSubtopicId while the topic is written. A
		/// null subtopicId writes the whole topic.
		/// </summary>
		public virtual string GenerateItemSubtopic(XmlWriter writer, Source source, IDescribable item, string subtopicId, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			mSubtopicId = subtopicId;
			try
			{
				return GenerateItemTopic(writer, source, item, forEditing, boundAnnotationIds, boundAnnotations);
			}
			finally
			{
				mSubtopicId = null;
			}
		}

		public virtual string GenerateSummarySubtopic(XmlWriter writer, Source source, string itemType, string subtopicId, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			mSubtopicId = subtopicId;
			try
			{
				return GenerateSummaryTopic(writer, source, itemType, forEditing, boundAnnotationIds, boundAnnotations);
			}
			finally
			{
				mSubtopicId = null;
			}
		}

		/// <summary>
		/// Writes the topic of every entry of GetTopics (which defines the ids), nesting each topic
		/// in the open one of a lower level: the source, its summaries, their items, and a
		/// subtopic entry in its item's topic. The outermost topic still open is left open; the
		/// caller closes it.
		/// </summary>
		public void GenerateAllTopics(XmlWriter writer, Source source)
		{
			Stack<int> levels = new Stack<int>();
			foreach (Topic topic in GetTopics(source, false))
			{
				while (levels.Count > 0 && levels.Peek() >= topic.Level)
				{
					writer.WriteEndElement();
					levels.Pop();
				}
				if (topic.Context is string)
				{
					GenerateSummarySubtopic(writer, source, (string)topic.Context, topic.SubtopicId, false, null, null);
				}
				else
				{
					GenerateItemSubtopic(writer, source, (IDescribable)topic.Context, topic.SubtopicId, false, null, null);
				}
				levels.Push(topic.Level);
			}
			while (levels.Count > 1)
			{
				writer.WriteEndElement();
				levels.Pop();
			}
		}

		/// <summary>
		/// Writes text as a program listing, its lines kept by "lb" processing instructions.
		/// </summary>
		public void WriteProgramListing(XmlWriter writer, string text)
		{
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			writer.WriteStartElement("programlisting");
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					writer.WriteProcessingInstruction("lb", "");
				}
				writer.WriteString(lines[i]);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a cached image (screenshot) by its id; nothing when there is none.
		/// </summary>
		public void WriteScreenshot(XmlWriter writer, string imageId)
		{
			if (String.IsNullOrEmpty(imageId))
			{
				return;
			}
			writer.WriteStartElement("mediaobject");
			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("fileref", imageId);
			writer.WriteAttributeString("format", System.IO.Path.GetExtension(imageId).TrimStart('.').ToUpperInvariant());
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		public void WriteThumbnail(XmlWriter writer, string imageId)
		{
			WriteScreenshot(writer, imageId);
		}

		public virtual bool AreTopicsMerged(string itemType)
		{
			return false;
		}

		/// <summary>
		/// The table of contents entries of a source, defining their ids: the source overview
		/// (level 0), then for each item type a summary (level 1) and its items (level 2). Filtered
		/// items and fully filtered types are left out unless showFiltered.
		/// </summary>
		public virtual List<Topic> GetTopics(Source source, bool showFiltered)
		{
			List<Topic> topics = new List<Topic>();
			if (source.HasOverview())
			{
				topics.Add(CreateTopic(source, source, source.Title, mProject.LinkManager.GenerateId(Common.Source.SourceItems, source), 0, TopicType.SourceOverview));
			}
			foreach (string itemType in source.GetTopLevelItemTypes())
			{
				if (!showFiltered && source.AllItemsFiltered(itemType))
				{
					continue;
				}
				if (source.HasSummary(itemType))
				{
					topics.Add(CreateTopic(source, itemType, source.GetItemTypeLabel(itemType), mProject.LinkManager.GenerateId(itemType, source), 1, TopicType.ItemSummary));
				}
				foreach (IDescribable item in source.GetTopLevelItems(itemType))
				{
					if (!item.Exclude || showFiltered)
					{
						topics.Add(CreateTopic(source, item, item.Title ?? item.Name, mProject.LinkManager.GenerateId(item.Name, itemType, source), 2, TopicType.Item));
					}
				}
			}
			return topics;
		}

		private static Topic CreateTopic(Source source, object context, string title, string id, int level, TopicType topicType)
		{
			Topic topic = new Topic();
			topic.Source = source;
			topic.Context = context;
			topic.Title = title;
			topic.Id = id;
			topic.Level = level;
			topic.TopicType = topicType;
			return topic;
		}

	
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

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


		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Gets or sets the customization settings.
		/// </summary>
		/// <value>The customization settings.</value>
		[XmlIgnore]
		[Browsable(false)]
		public ISettings Settings
		{
			get { return mSettings; }
			set { mSettings = value; }
		}

		/// <summary>
		/// Returns the first match, or null when nothing matches.
		/// </summary>
		protected static XPathNavigator SelectSingleNode(XPathNavigator node, string xpath)
		{
			XPathNodeIterator iterator = node.Select(xpath);

			return iterator.MoveNext() ? iterator.Current : null;
		}

		protected static string SelectNodeText(XPathNavigator node, string xpath)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// Only the first text node is returned, so text after a child element is ignored; no
			// match yields an empty string, never null.
			XPathNodeIterator iterator = node.Select(xpath + "/text()");

			if (iterator.MoveNext())
			{
				return iterator.Current.Value;
			}
			else
			{
				return "";
			}
		}

		public static void WriteLinkElement(XmlWriter writer, string text, string target)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("link");
			writer.WriteAttributeString("linkend", target);
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteLinkMember(XmlWriter writer, string text, string target)
		{
			writer.WriteStartElement("member");
			WriteLinkElement(writer, text, target);
			writer.WriteEndElement();
		}

		public static void WriteLinkCell(XmlWriter writer, string text, string target)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");
			WriteLinkElement(writer, text, target);
			writer.WriteEndElement();
		}

		public static void WriteColumnHeadingElement(XmlWriter writer, string text)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("th");
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteColumnWidthElement(XmlWriter writer, string width)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("col");
			writer.WriteAttributeString("width", width);
			writer.WriteEndElement();
		}

		public static void WritePlainCell(XmlWriter writer, string text)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteDescriptionCell(XmlWriter writer, string text)
		{
			writer.WriteStartElement("td");
			WriteDescription(writer, text);
			writer.WriteEndElement();
		}

		public static void WriteImageCell(XmlWriter writer, string source)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");

			writer.WriteStartElement("mediaobject");
			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("format", "GIF");
			writer.WriteAttributeString("fileref", source + "Help1.gif");
			writer.WriteAttributeString("role", "online");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("format", "GIF");
			writer.WriteAttributeString("fileref", source + "Pdf.gif");
			writer.WriteAttributeString("role", "print");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("format", "JPEG");
			writer.WriteAttributeString("fileref", source + "Rtf.jpg");
			writer.WriteAttributeString("role", "print");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		public static void WriteErrorCell(XmlWriter writer, string text)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");
			writer.WriteAttributeString("class", "error");
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteDescription(XmlWriter writer, string description)
		{
			if (description != null)
			{
				// Each line becomes one para; a "\r\n" break leaves a trailing "\r" that Trim
				// removes. Empty lines still produce empty paras. A null description writes
				// nothing.
				string[] paragraphs = description.Split('\n');

				for (int i = 0; i < paragraphs.Length; i++)
				{
					writer.WriteElementString("para", paragraphs[i].Trim());
				}
			}
		}

		/// <summary>
		/// Escapes text for use inside XML markup.
		/// </summary>
		public static string XmlEncode(string text)
		{
			return System.Security.SecurityElement.Escape(text);
		}

		/// <summary>
		/// The markup of a link element, for text that is written as XML.
		/// </summary>
		public static string FormatLinkElement(string text, string target)
		{
			return "<link linkend=\"" + XmlEncode(target) + "\">" + XmlEncode(text) + "</link>";
		}

		/// <summary>
		/// Unifies line breaks and trims every line and the whole text; null stays null.
		/// </summary>
		public static string NormalizeDescription(string text)
		{
			if (text == null)
			{
				return null;
			}
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = lines[i].Trim();
			}
			return String.Join("\n", lines).Trim();
		}

		/// <summary>
		/// Unifies line breaks and removes the indentation all lines share, keeping the relative
		/// indentation (of code samples, for example); null stays null.
		/// </summary>
		public static string NormalizeComments(string text)
		{
			if (text == null)
			{
				return null;
			}
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			int indent = int.MaxValue;
			foreach (string line in lines)
			{
				if (line.Trim().Length > 0)
				{
					indent = Math.Min(indent, line.Length - line.TrimStart().Length);
				}
			}
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = lines[i].Trim().Length == 0 ? String.Empty : lines[i].Substring(indent).TrimEnd();
			}
			return String.Join("\n", lines).Trim('\n');
		}

		/// <summary>
		/// Reverses Source.EncodeTopic.
		/// </summary>
		public static string DecodeTopic(string text)
		{
			if (text == null)
			{
				return null;
			}
			return text.Replace("%2E", ".").Replace("%23", "#").Replace("%25", "%");
		}

		public static string FormatReferenceTitle(string type, string name)
		{
			return String.Format("{0}: {1}", type, name);
		}

		public static string FormatItemTitle(string type, string name)
		{
			if (name != null)
			{
				// Drops the last character of type, so "Elements" becomes "Element: name". An
				// empty type throws here.
				return String.Format("{0}: {1}", type.Substring(0, type.Length - 1), name);
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Load a text map: an XML document whose root holds one Text element a key
		/// (&lt;Text key="ReferenceTitle"&gt;{0} Reference&lt;/Text&gt;). A later Text with the
		/// same key replaces an earlier one.
		/// </summary>
		public static SortedDictionary<string, string> LoadTextMap(System.IO.Stream stream)
		{
			SortedDictionary<string, string> map = new SortedDictionary<string, string>();
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			foreach (XmlElement text in doc.SelectNodes("/*/Text"))
			{
				map[text.GetAttribute("key")] = text.InnerText;
			}
			return map;
		}

		/// <summary>
		/// Lay a custom language file (same form as LoadTextMap) over the map: its keys replace or
		/// add to the map's. No file (null or empty) leaves the map as it is; a missing or invalid
		/// file throws ApplicationException, which is what the callers catch.
		/// </summary>
		public static SortedDictionary<string, string> LoadCustomTextMap(SortedDictionary<string, string> map, string customFile)
		{
			if (!String.IsNullOrEmpty(customFile))
			{
				try
				{
					using (System.IO.Stream stream = System.IO.File.OpenRead(customFile))
					{
						foreach (KeyValuePair<string, string> pair in LoadTextMap(stream))
						{
							map[pair.Key] = pair.Value;
						}
					}
				}
				catch (UnauthorizedAccessException e)
				{
					throw new ApplicationException("Unable to access language file.", e);
				}
				catch (System.IO.IOException e)
				{
					throw new ApplicationException("Unable to open language file.", e);
				}
				catch (XmlException e)
				{
					throw new ApplicationException("Unable to parse custom language file.", e);
				}
			}
			return map;
		}

		/// <summary>
		/// The common text map (Jaltetor.TechWriter.Common.DefaultLanguageText.xml) with the custom
		/// language file laid over it.
		/// </summary>
		public static SortedDictionary<string, string> LoadCommonTextMap(string customFile)
		{
			using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Jaltetor.TechWriter.Common.DefaultLanguageText.xml"))
			{
				return LoadCustomTextMap(LoadTextMap(stream), customFile);
			}
		}

		/// <summary>
		/// Each id may be defined only once per instance; a second definition throws instead of
		/// producing duplicate anchors.
		/// </summary>
		public string GenerateId(string itemName, string itemType)
		{
			string id = GenerateItemId(itemName, itemType);

			if (mIds.ContainsKey(id))
			{
				throw new InvalidOperationException("Duplicate id defined: " + id);
			}

			mIds.Add(id, null);

			return id;
		}

		/// <summary>
		/// References are recorded as a set, so repeated links to one item are allowed and checked
		/// only once.
		/// </summary>
		public string GenerateIdRef(string itemName, string itemType)
		{
			string key = GenerateItemId(itemName, itemType);

			if (!mIdRefs.ContainsKey(key))
			{
				mIdRefs.Add(key, null);
			}

			return key;
		}

		/// <summary>
		/// Call after all ids are defined; it throws on the first reference with no matching
		/// definition.
		/// </summary>
		public void VerifyReferences()
		{
			foreach (string key in mIdRefs.Keys)
			{
				if (!mIds.ContainsKey(key))
				{
					throw new InvalidOperationException("Reference to undefined id: " + key);
				}
			}
		}
	}
}
