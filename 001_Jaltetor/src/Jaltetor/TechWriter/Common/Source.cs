using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Base for a described source. It holds the source's filters and per-item notes, which are
	/// serialized along with it.
	/// </summary>
	public abstract class Source : IDescribable
	{
		public const string SourceItems = "Sources";
		public const string Sources = SourceItems;

		/// <summary>
		/// A reference to a type that may be of any type category of the source.
		/// </summary>
		public const string TypeItems = "Types";

		private string mName;
		private string mStatus;
		private List<Filter> mFilters;
		private List<Annotation> mAnnotations;
		private DocBookFragment mRemarks;
		private DocBookFragmentMap mUserDefinedComments;
		private CommentModel mCommentModel;
		private bool mIncludeCommonTypesOnly;
		private int mSecondsToLoad;
		private bool mCancelInprogress;
		private List<Source> mMergedSources = new List<Source>();
		private Dictionary<string, IDescribable> mRenamedItems = new Dictionary<string, IDescribable>();

		protected Source()
		{
			mFilters = new List<Filter>();
			mAnnotations = new List<Annotation>();
		}


		[Description("Name of source")]
		[Category("Design")]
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

		[XmlIgnore()]
		public string Label
		{
			get
			{
				return Name;
			}
		}

		[Browsable(false)]
		public abstract DocBookFragment Description { get; set; }

		[Browsable(false)]
		public DocBookFragment Remarks
		{
			get { return mRemarks; }
			set { mRemarks = value; }
		}

		/// <summary>
		/// Identifies the source in the project's maps (annotations, links).
		/// </summary>
		[XmlIgnore()]
		public string Key
		{
			get { return Name; }
		}

		[XmlIgnore()]
		public string GlobalName
		{
			get { return Name; }
		}

		[Browsable(false)]
		public DocBookFragmentMap UserDefinedComments
		{
			get { return mUserDefinedComments; }
			set { mUserDefinedComments = value; }
		}

		[Browsable(false)]
		public CommentModel CommentModel
		{
			get { return mCommentModel; }
			set { mCommentModel = value; }
		}

		[Browsable(false)]
		public bool IncludeCommonTypesOnly
		{
			get { return mIncludeCommonTypesOnly; }
			set { mIncludeCommonTypesOnly = value; }
		}

		/// <summary>
		/// A global source's items can be referred to from every other source.
		/// </summary>
		[XmlIgnore()]
		public virtual bool IsGlobal
		{
			get { return false; }
		}

		[XmlIgnore()]
		public virtual string GlobalNamespace
		{
			get { return null; }
		}

		/// <summary>
		/// The product family (licence feature) the source belongs to, e.g. "Database".
		/// </summary>
		[XmlIgnore()]
		public abstract string SourceFamily { get; }

		[Browsable(false)]
		public int SecondsToLoad
		{
			get { return mSecondsToLoad; }
			set { mSecondsToLoad = value; }
		}

		[XmlIgnore()]
		public bool CancelInprogress
		{
			get { return mCancelInprogress; }
			set { mCancelInprogress = value; }
		}

		/// <summary>
		/// Sources merged into this one (for example the schemas of a web service). A project
		/// saves them through its serialization overrides.
		/// </summary>
		[XmlIgnore()]
		public List<Source> MergedSources
		{
			get { return mMergedSources; }
			set { mMergedSources = value; }
		}

		/// <summary>
		/// Items renamed by the last load, by their old name.
		/// </summary>
		[XmlIgnore()]
		public Dictionary<string, IDescribable> RenamedItems
		{
			get { return mRenamedItems; }
		}

		public abstract String Title { get; set; }

		public abstract String SourceType { get; }

		[XmlElement(typeof(Annotation), ElementName="Annotation")]
		public List<Annotation> Annotations
		{
			get
			{
				return mAnnotations;
			}
			set
			{
				mAnnotations = value;
			}
		}

		[XmlElement(typeof(Filter), ElementName = "Filter")]
		public List<Filter> Filters
		{
			get
			{
				return mFilters;
			}
			set
			{
				mFilters = value;
			}
		}

		[XmlIgnore()]
		public string Status
		{
			get
			{
				return mStatus;
			}
			set
			{
				mStatus = value;
			}
		}

		[XmlIgnore()]
		public abstract string Location { get; }


		public bool Exclude
		{
			get
			{
				return false;
			}
		}


		public abstract void Load(Project project);

		/// <summary>
		/// The items that could not be read, for the verify page.
		/// </summary>
		public abstract List<IDescribable> Verify(Project project);

		public abstract Control[] GetPropertyControls();

		public abstract Content CreateReferenceContent(Project project);

		/// <summary>
		/// A name for a new source: its file name, or else its kind.
		/// </summary>
		public virtual string SuggestName()
		{
			if (string.IsNullOrEmpty(Location))
			{
				return SourceType;
			}
			return System.IO.Path.GetFileNameWithoutExtension(Location);
		}

		/// <summary>
		/// Asks a running load or verify to stop.
		/// </summary>
		public virtual void Cancel()
		{
			mCancelInprogress = true;
		}

		/// <summary>
		/// Moves file locations from oldFolder to newFolder after the project was moved.
		/// </summary>
		public virtual void Relocate(string oldFolder, string newFolder)
		{
		}

		/// <summary>
		/// Brings settings saved by an older version up to date, after the project is read.
		/// </summary>
		public virtual void PrepareForUpgrade(Project project)
		{
		}

		/// <summary>
		/// Adds the top-level items to the cache, so other sources can find them.
		/// </summary>
		public virtual void CacheItems(ItemCache cache)
		{
			foreach (string itemType in GetTopLevelItemTypes())
			{
				foreach (IDescribable item in GetTopLevelItems(itemType))
				{
					cache.AddItem(itemType, item.Name, item, this);
				}
			}
		}

		public virtual void CacheItemReferences(ItemCache cache)
		{
		}

		public virtual List<LayoutSetting> GetItemSettings(Project project, string itemType)
		{
			return new List<LayoutSetting>();
		}

		public virtual OrderedDictionary<string, LayoutProperty> GetItemProperties(string itemType)
		{
			return new OrderedDictionary<string, LayoutProperty>();
		}

		public virtual List<LayoutSetting> GetSummarySettings(Project project, string itemType)
		{
			return new List<LayoutSetting>();
		}

		public virtual OrderedDictionary<string, LayoutProperty> GetSummaryProperties(string itemType)
		{
			return new OrderedDictionary<string, LayoutProperty>();
		}

		/// <summary>
		/// Adds the project's user-defined layout entries for the item type to the source's own.
		/// </summary>
		protected virtual List<LayoutSetting> MergeUserDefinedFields(Project project, string itemType)
		{
			return GetItemSettings(project, itemType);
		}

		/// <summary>
		/// The source's default language text, overlaid with the custom file when one is given.
		/// </summary>
		public virtual SortedDictionary<string, string> GetCustomLanguageText(string customFile)
		{
			return Content.LoadCommonTextMap(customFile);
		}

		public virtual bool HasOverview()
		{
			return true;
		}

		public virtual bool HasSummary(string itemType)
		{
			return true;
		}

		/// <summary>
		/// True when filters exclude every item of the type.
		/// </summary>
		public virtual bool AllItemsFiltered(string itemType)
		{
			foreach (IDescribable item in GetTopLevelItems(itemType))
			{
				if (!item.Exclude)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Drops stored annotations that only repeat the item's own content.
		/// </summary>
		public virtual void MinimizeAnnotations()
		{
		}

		/// <summary>
		/// Checks a link target; itemType and itemName may be completed by the source.
		/// </summary>
		public virtual bool ValidItem(ref string itemName, ref string itemType)
		{
			if (itemName == null)
			{
				return GetTopLevelItemTypes().Contains(itemType);
			}
			if (!GetTopLevelItemTypes().Contains(itemType))
			{
				return false;
			}
			foreach (IDescribable item in GetTopLevelItems(itemType))
			{
				if (item.Name == itemName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks a link target given by a qualified name that names no source.
		/// </summary>
		public virtual bool ValidQualifiedItem(ref string itemName, ref string itemType)
		{
			return false;
		}

		public virtual string EncodeItemName(string itemName)
		{
			return itemName;
		}

		public virtual string EncodeItemType(string itemType)
		{
			return itemType;
		}

		public virtual string GetSourceIdRef(Project project)
		{
			return project.LinkManager.GenerateIdRef(SourceItems, this);
		}

		/// <summary>
		/// Link references have the form "type[:subtopic].source#item" or "type[:subtopic].source";
		/// LinkManager.MapLinkReference reads them.
		/// </summary>
		public string GenerateTopicReference()
		{
			return SourceItems + "." + EncodeTopic(Name);
		}

		public virtual string GenerateTopicReference(string itemType)
		{
			return EncodeTopic(itemType) + "." + EncodeTopic(Name);
		}

		public virtual string GenerateTopicReference(IDescribable item)
		{
			return EncodeTopic(GetTypeOfItem(item)) + "." + EncodeTopic(Name) + "#" + EncodeTopic(item.Name);
		}

		public string GenerateSubtopicReference(string subtopicId)
		{
			return SourceItems + ":" + subtopicId + "." + EncodeTopic(Name);
		}

		public string GenerateSubtopicReference(string itemType, string subtopicId)
		{
			return EncodeTopic(itemType) + ":" + subtopicId + "." + EncodeTopic(Name);
		}

		public string GenerateSubtopicReference(IDescribable item, string subtopicId)
		{
			return EncodeTopic(GetTypeOfItem(item)) + ":" + subtopicId + "." + EncodeTopic(Name) + "#" + EncodeTopic(item.Name);
		}

		/// <summary>
		/// Escapes the characters that separate the parts of a link reference ('.', '#') and the
		/// escape character itself; Content.DecodeTopic reverses it.
		/// </summary>
		public static string EncodeTopic(string text)
		{
			if (text == null)
			{
				return null;
			}
			return text.Replace("%", "%25").Replace(".", "%2E").Replace("#", "%23");
		}

		public static string EncodeSourceName(string name)
		{
			return EncodeTopic(name);
		}

		public abstract void ApplyFilters();

		public virtual List<IDescribable> GetPreviewItems()
		{
			List<IDescribable> items = new List<IDescribable>();
			foreach (string itemType in GetTopLevelItemTypes())
			{
				items.AddRange(GetTopLevelItems(itemType));
			}
			return items;
		}

	
		public abstract String GetItemTypeLabel(String itemType);

		public abstract String GetTypeOfItem(IDescribable item);


		public abstract List<String> GetTopLevelItemTypes();
	
		public abstract List<IDescribable> GetTopLevelItems(String itemType);


		/// <summary>
		/// The type of the child items of the item type; null when it has none.
		/// </summary>
		public virtual string GetSubItemType(string itemType)
		{
			return null;
		}

		public virtual List<IDescribable> GetSubItems(IDescribable item, string itemType)
		{
			return GetSubItems(item, itemType, GetSubItemType(itemType));
		}

		public abstract List<IDescribable> GetSubItems(IDescribable item, string itemType, string subItemType);

		/// <summary>
		/// Other sources this one needs (for example schemas it imports).
		/// </summary>
		public virtual List<Source> GetDependencies()
		{
			return new List<Source>();
		}

		public abstract List<Annotation> GetMismatchedAnnotations();


		public override string ToString()
		{
			return Name;
		}


		/// <summary>
		/// Shallow copy: the clone shares the Filters and Annotations lists with the original.
		/// </summary>
		public virtual IDescribable Clone()
		{
			return MemberwiseClone() as IDescribable;
		}

		/// <summary>
		/// Writes a Source element holding an Item element (type, name) with the annotations of
		/// each top-level item; with modifiedOnly, only properties the user annotated.
		/// </summary>
		public virtual void WriteAnnotationsToXml(Project project, XmlWriter writer, CommentModel commentModel, bool modifiedOnly)
		{
			Dictionary<string, Annotation> annotationMap = Annotation.ListToDictionary(Annotations);
			writer.WriteStartElement("Source");
			writer.WriteAttributeString("name", Name);
			foreach (string itemType in GetTopLevelItemTypes())
			{
				OrderedDictionary<string, LayoutProperty> properties = GetItemProperties(itemType);
				foreach (IDescribable item in GetTopLevelItems(itemType))
				{
					AnnotationBlock block = new AnnotationBlock();
					Annotation annotation = new Annotation(itemType, item.Name, Annotation.TitleType);
					block.Title = Annotation.GetText(annotationMap, annotation, null);
					foreach (LayoutSetting setting in GetItemSettings(project, itemType))
					{
						if (!properties.ContainsKey(setting.PropertyType) || !properties[setting.PropertyType].CanEdit)
							continue;
						annotation.AnnotationType = setting.PropertyType == "UserDefined" ? setting.UserDefined : setting.PropertyType;
						DocBookFragment xml = Annotation.GetXml(annotationMap, annotation, null);
						if (xml != null || !modifiedOnly)
							block.SectionAnnotations[annotation.AnnotationType] = xml ?? DocBookFragment.Empty;
					}
					if (!block.IsEmpty())
					{
						writer.WriteStartElement("Item");
						writer.WriteAttributeString("type", itemType);
						writer.WriteAttributeString("name", item.Name);
						block.WriteItemAnnotations(writer, item.Name, itemType, commentModel);
						writer.WriteEndElement();
					}
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the Item elements of a Source element written by WriteAnnotationsToXml.
		/// </summary>
		public virtual void ReadAnnotationsFromXml(Project project, XPathNavigator navigator, CommentModel commentModel, bool discardExisting, bool ignoreBlanks)
		{
			XPathNodeIterator items = navigator.Select("Item[@type and @name]");
			while (items.MoveNext())
			{
				string itemType = items.Current.GetAttribute("type", String.Empty);
				string itemName = items.Current.GetAttribute("name", String.Empty);
				AnnotationBlock.ProcessAnnotationsFromXml(Annotations, items.Current, GetItemSettings(project, itemType), GetItemProperties(itemType), commentModel, itemType, itemName, discardExisting, ignoreBlanks);
			}
		}

		/// <summary>
		/// A copy of the item with its Description and Title taken from the annotations where the
		/// user wrote them.
		/// </summary>
		protected IDescribable ApplyAnnotations(IDescribable item, string itemType, Dictionary<string, Annotation> annotationMap, string defaultTitle)
		{
			IDescribable copied = item.Clone();
			Annotation annotation = new Annotation(itemType, item.Name, Annotation.DescriptionType);
			SetProperty(copied, "Description", Annotation.GetXml(annotationMap, annotation, item.Description));
			annotation.AnnotationType = Annotation.TitleType;
			SetProperty(copied, "Title", Annotation.GetText(annotationMap, annotation, defaultTitle));
			return copied;
		}

		/// <summary>
		/// True when an annotation's XML says the same as the item's own; null and empty are equal,
		/// and whitespace between elements does not count.
		/// </summary>
		protected static bool IsXmlEqual(DocBookFragment annotation, DocBookFragment original)
		{
			return NormalizeXml(annotation) == NormalizeXml(original);
		}

		private static string NormalizeXml(DocBookFragment fragment)
		{
			if (fragment == null)
			{
				return String.Empty;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<xml>" + fragment.InnerXml + "</xml>");
			return doc.DocumentElement.InnerXml;
		}

		/// <summary>
		/// True when an annotation's text says the same as the item's own; null and empty are
		/// equal, and leading and trailing whitespace does not count.
		/// </summary>
		protected static bool IsTextEqual(string annotation, string original)
		{
			return (annotation ?? String.Empty).Trim() == (original ?? String.Empty).Trim();
		}

		private static void SetProperty(object target, string name, object value)
		{
			foreach (System.Reflection.PropertyInfo property in target.GetType().GetProperties())
			{
				if (property.Name == name && property.CanWrite && property.PropertyType.IsInstanceOfType(value))
				{
					property.SetValue(target, value, null);
					return;
				}
			}
		}

		public static Dictionary<string, Source> ListToDictionary(List<Source> sources)
		{
			Dictionary<string, Source> map = new Dictionary<string, Source>();

			foreach (Source source in sources)
			{
				// Throws on duplicate keys.
				map.Add(source.Key, source);
			}

			return map;
		}
	}
}
