using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// A Source describing a document and its topics.
    /// </summary>
    /// <remarks>
    /// This class is the base for user-defined documents. Derived classes also need to
    /// override the SourceType property.
    /// </remarks>
    public abstract class DocumentSource : Source
    {
        #region Constructors & Destructors

        /// <summary>
        /// Create an instance of the Document class.
        /// </summary>
        public DocumentSource()
        {
            mTopics = new List<DocumentTopic>();
            mContents = new List<string>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Cache an item so that others can refer to it.
        /// </summary>
        /// <param name="cache">The ItemCache on which to cache the item.</param>
        public override void CacheItemReferences(ItemCache cache)
        {
        }

        /// <summary>
        /// Cache an item so that it can be outputted.
        /// </summary>
        /// <param name="cache">The ItemCache on which to cache the item.</param>
        public override void CacheItems(ItemCache cache)
        {
        }

        /// <summary>
        /// Get a unique id for this source that can be used by id references.
        /// </summary>
        /// <param name="project">The project to use to extract field name information.</param>
        /// <returns>A unique id.</returns>
        public override string GetSourceIdRef(Project project)
        {
            // Uses the first topic's name, so this throws if Topics is empty.
            return project.LinkManager.GenerateIdRef(mTopics[0].Name, TopicItems, this);
        }

        /// <summary>
        /// Encode an item type into a two-character value.
        /// </summary>
        /// <param name="itemType">The item type value to encode.</param>
        /// <returns>The two-character encoded string.</returns>
        public override string EncodeItemType(string itemType)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }
            // Only "Topics" and "Sources" are known. Any other type throws rather than returning a
            // default code.
            switch (itemType)
            {
                case TopicItems:
                    return "TP";
                case "Sources":
                    return "DO";
            }
            throw new InvalidOperationException("Unknown item type: " + itemType);
        }

        /// <summary>
        /// Tests whether all of the items (and the source) of the given type have been filtered.
        /// </summary>
        /// <param name="itemType">The type of item to test.</param>
        /// <returns>True if all of the items of the given type have been filtered.</returns>
        public override bool AllItemsFiltered(string itemType)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }
            switch (itemType)
            {
                case TopicItems:
                    return ExcludeAllTopics;
                case "Sources":
                    // The source itself is never reported as filtered, whatever the filters say.
                    return false;
            }
            throw new InvalidOperationException("Unknown item type: " + itemType);
        }

        /// <summary>
        /// Create a new content associated with this source.
        /// </summary>
        /// <param name="project">The project with which the content should be associated.</param>
        /// <returns>The Content instance.</returns>
        public override Content CreateReferenceContent(Project project)
        {
            Content content = new DocumentReferenceContent(project);
            return content;
        }

        /// <summary>
        /// Constructs the map of language-specific text values.
        /// </summary>
        /// <param name="customFile">The name of the custom resource file to use.</param>
        public override SortedDictionary<string, string> GetCustomLanguageText(string customFile)
        {
            return GetLanguageText(customFile);
        }

        /// <summary>
        /// Load the language-specific text values from the embedded default text resource
        /// and merge them with the values of the given custom file.
        /// </summary>
        public static SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream stream = null;

            // The stream is closed even when loading or merging the custom map throws. If the
            // resource name does not match, stream is null and the failure comes from LoadTextMap.
            try
            {
                stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Document.DefaultLanguageText.xml");
                SortedDictionary<string, string> textMap = Content.LoadTextMap(stream);
                return Content.LoadCustomTextMap(textMap, customFile);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Minimize the annotations by removing any that are identical to the current
        /// source values.
        /// </summary>
        public override void MinimizeAnnotations()
        {
            Dictionary<string, DocumentTopic> topicMap = DocumentTopic.ListToDictionary(Topics);
            // Walks backward so that RemoveAt(i) does not shift the indexes still to be visited.
            for (int i = Annotations.Count - 1; i >= 0; i--)
            {
                Annotation annotation = Annotations[i];
                string itemType = annotation.ItemType;
                switch (itemType)
                {
                    case TopicItems:
                        // Topic annotations without an item name are always dropped, as are topic
                        // annotations of any type other than Contents or Title. Annotations naming
                        // a topic that no longer exists are kept, so GetMismatchedAnnotations can
                        // report them.
                        if (!String.IsNullOrEmpty(annotation.ItemName))
                        {
                            if (topicMap.ContainsKey(annotation.ItemName))
                            {
                                DocumentTopic topic = topicMap[annotation.ItemName];
                                switch (annotation.AnnotationType)
                                {
                                    case "Contents":
                                        if (IsXmlEqual(annotation.Xml, topic.Contents))
                                        {
                                            Annotations.RemoveAt(i);
                                        }
                                        break;
                                    case "Title":
                                        if (IsTextEqual(annotation.Text, topic.Title))
                                        {
                                            Annotations.RemoveAt(i);
                                        }
                                        break;
                                    default:
                                        Annotations.RemoveAt(i);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            Annotations.RemoveAt(i);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Find the annotations that are mismatched by not having values that are in the
        /// current Source.
        /// </summary>
        public override List<Annotation> GetMismatchedAnnotations()
        {
            Dictionary<string, DocumentTopic> topicMap = DocumentTopic.ListToDictionary(Topics);
            List<Annotation> mismatchedAnnotations = new List<Annotation>();
            foreach (Annotation annotation in Annotations)
            {
                // Annotations with no item name are never reported as mismatched, even though
                // MinimizeAnnotations removes them.
                if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                {
                    string itemType = annotation.ItemType;
                    switch (itemType)
                    {
                        case TopicItems:
                            if (!topicMap.ContainsKey(annotation.ItemName))
                            {
                                mismatchedAnnotations.Add(annotation);
                            }
                            break;
                    }
                }
            }
            return mismatchedAnnotations;
        }

        /// <summary>
        /// Get a list of the types of top-level items contained in the Source.
        /// </summary>
        /// <returns>The list of types of items.</returns>
        public override List<string> GetTopLevelItemTypes()
        {
            List<string> itemTypes = new List<string>();
            if (Topics.Count > 0)
            {
                itemTypes.Add(TopicItems);
            }
            return itemTypes;
        }

        /// <summary>
        /// Check whether an item is valid.
        /// </summary>
        /// <param name="itemName">The name of the item to check.</param>
        /// <param name="itemType">The type of the item to check.</param>
        /// <returns>True if the item is valid, false otherwise.</returns>
        public override bool ValidItem(ref string itemName, ref string itemType)
        {
            switch (itemType)
            {
                case TopicItems:
                    // A null name asks about the topic type as a whole, so the answer is whether
                    // any topic is still shown.
                    if (itemName == null)
                    {
                        return !ExcludeAllTopics;
                    }
                    foreach (DocumentTopic topic in Topics)
                    {
                        if (topic.Name == itemName)
                        {
                            return !topic.Exclude;
                        }
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Get the label of an item of the given type.
        /// </summary>
        /// <param name="itemType">The type of item for which the label is needed.</param>
        /// <returns>The label for the item type.</returns>
        public override string GetItemTypeLabel(string itemType)
        {
            switch (itemType)
            {
                case TopicItems:
                    return "Topic";
            }
            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Get the item type of the given item.
        /// </summary>
        /// <param name="item">The item for which the type is needed.</param>
        /// <returns>The type of the item.</returns>
        public override string GetTypeOfItem(IDescribable item)
        {
            DocumentTopic topic = item as DocumentTopic;
            if (topic != null)
            {
                return TopicItems;
            }
            throw new ArgumentException("Invalid item", "item");
        }

        /// <summary>
        /// Get the settings for the given item type.
        /// </summary>
        /// <param name="project">The project associated with the settings.</param>
        /// <param name="itemType">The type of item for which the settings are needed.</param>
        /// <returns>The settings for the item type.</returns>
        public override List<LayoutSetting> GetItemSettings(Project project, string itemType)
        {
            DocumentReferenceSettings settings = null;
            // The first DocumentReferenceSettings in the project wins. If there is none, settings
            // stays null and the TopicItems case throws NullReferenceException.
            foreach (object setting in project.GetOutputSettings())
            {
                settings = setting as DocumentReferenceSettings;
                if (settings != null)
                {
                    break;
                }
            }
            switch (itemType)
            {
                case TopicItems:
                    return settings.TopicLayoutSettings;
            }
            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Get the properties for the given item type.
        /// </summary>
        /// <param name="itemType">The type of item for which the properties are needed.</param>
        /// <returns>The settings for the item type.</returns>
        public override OrderedDictionary<string, LayoutProperty> GetItemProperties(string itemType)
        {
            switch (itemType)
            {
                case TopicItems:
                    return DocumentLayoutFactory.GetTopicLayoutProperties();
            }
            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Get the settings for the summary of the given item type.
        /// </summary>
        /// <param name="project">The project associated with the settings.</param>
        /// <param name="itemType">The type of item summary for which the settings are needed.</param>
        /// <returns>The settings for the item type.</returns>
        public override List<LayoutSetting> GetSummarySettings(Project project, string itemType)
        {
            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Get the properties for the summary of the given item type.
        /// </summary>
        /// <param name="itemType">The type of item summary for which the properties are needed.</param>
        /// <returns>The settings for the item type.</returns>
        public override OrderedDictionary<string, LayoutProperty> GetSummaryProperties(string itemType)
        {
            throw new ArgumentException("Invalid item type", "itemType");
        }
        /// <summary>
        /// Get the items that are at the top-level of the Source and will have their
        /// own topics if the style sheet supports it.
        /// </summary>
        /// <param name="itemType">The type of item for which the help topics are requested.</param>
        /// <returns>The list of items.</returns>
        public override List<IDescribable> GetTopLevelItems(string itemType)
        {
            switch (itemType)
            {
                case TopicItems:
                    // Sorts a copy, so the stored Topics order, which persistence depends on, is
                    // left untouched.
                    List<DocumentTopic> topics = new List<DocumentTopic>(Topics);
                    topics.Sort();
                    return new List<IDescribable>(topics.ToArray());
            }
            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Get the items that are at the second-level of the Source beneath a top-level
        /// item. These items will have their own topics if the style sheet supports it.
        /// </summary>
        /// <param name="itemType">The type of item for the subitem.</param>
        /// <param name="subItemType">The type of item for the subitem.</param>
        /// <returns>The list of subitems.</returns>
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType, string subItemType)
        {
            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Apply the filters to items in the source. The ValidFilter functions should be used
        /// to determine whether an individual item falls under a filter. This function should
        /// set Exclude on each of the items to indicate whether it should be hidden from the
        /// client.
        /// </summary>
        public override void ApplyFilters()
        {
            // Initialize all of the types to false.
            mExcludeAllTopics = false;

            // Then check to see if excluding all of the various item types.
            foreach (Filter filter in Filters)
            {
                if (filter.FilterType == FilterType.Exclude && filter.Pattern == "*")
                {
                    switch (filter.ItemType)
                    {
                        case TopicItems:
                            mExcludeAllTopics = true;
                            break;
                    }
                }
            }

            // Initialize all of the topics to the exclude-all state.
            foreach (DocumentTopic topic in mTopics)
            {
                // Every topic starts from the exclude-all state. A later matching include filter
                // can bring an individual topic back.
                topic.Exclude = mExcludeAllTopics;
            }

            // Check each topic against the full list to see
            // if it needs to be excluded.
            foreach (DocumentTopic topic in mTopics)
            {
                // Filters are applied in list order and the last matching filter decides. For
                // example, exclude "*" followed by include "A*" shows only topics starting with A.
                // The name is upper-cased before matching, so the patterns are expected to be
                // upper-case.
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == TopicItems && Regex.IsMatch(topic.Name.ToUpper(), filter.RegularExpressionPattern))
                    {
                        topic.Exclude = filter.FilterType == FilterType.Exclude;
                        if (!topic.Exclude)
                        {
                            // Any included topic cancels exclude-all, even when it was set by a
                            // "*" filter.
                            mExcludeAllTopics = false;
                        }
                    }
                }
            }
            if (!mExcludeAllTopics)
            {
                // The local flag actually means that some topic is visible. When no topic is
                // visible, including when there are no topics at all, exclude-all is set true.
                bool excludeAllTopics = false;
                foreach (DocumentTopic topic in mTopics)
                {
                    if (topic.Exclude == false)
                    {
                        excludeAllTopics = true;
                        break;
                    }
                }
                if (!excludeAllTopics)
                {
                    mExcludeAllTopics = true;
                }
            }
        }

        /// <summary>
        /// Deep clone an item.
        /// </summary>
        /// <returns>The cloned copy of the item.</returns>
        public override IDescribable Clone()
        {
            // The deep clone round-trips through XmlSerializer, so only serializable public state
            // is copied. XmlIgnore members such as ExcludeAllTopics come back at their defaults.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(GetType());
            serializer.Serialize(stream, this);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            return serializer.Deserialize(stream) as IDescribable;
        }

        /// <summary>
        /// Apply annotations to the document item and its topics.
        /// </summary>
        /// <param name="annotationMap">The map of ids to annotations.</param>
        /// <param name="defaultTitle">The title to use if one is not found in the annotatations.</param>
        public DocumentSource ApplyAnnotations(DocumentSource item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            // The as-cast yields null if the base returns something other than a DocumentSource.
            DocumentSource documentItem = base.ApplyAnnotations(item, "Sources", annotationMap, defaultTitle) as DocumentSource;
            return documentItem;
        }

        /// <summary>
        /// Apply annotations to the topic and its subtopics.
        /// </summary>
        /// <param name="annotationMap">The map of ids to annotations.</param>
        /// <param name="defaultTitle">The title to use if one is not found in the annotatations.</param>
        public DocumentTopic ApplyAnnotations(DocumentTopic item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            DocumentTopic documentItem = base.ApplyAnnotations(item, TopicItems, annotationMap, defaultTitle) as DocumentTopic;
            return documentItem;
        }

        public override bool HasOverview()
        {
            return false;
        }

        public override bool HasSummary(string itemType)
        {
            return false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// A brief, but unique description of the type of source represented by the derived
        /// class.
        /// </summary>
        public override string SourceFamily
        {
            get
            {
                return "Document";
            }
        }

        /// <summary>
        /// This property member is set to True if all the topics are excluded by the
        /// current filters.
        /// </summary>
        [XmlIgnore]
        public bool ExcludeAllTopics
        {
            get
            {
                return mExcludeAllTopics;
            }
            set
            {
                mExcludeAllTopics = value;
            }
        }

        /// <summary>
        /// The list of topics contained within the document. This object is XML-serializable
        /// so it can be used to locate topics within the persistence file.
        /// </summary>
        [XmlElement(typeof(DocumentTopic), ElementName = "Topic")]
        public List<DocumentTopic> Topics
        {
            get
            {
                return mTopics;
            }
            set
            {
                mTopics = value;
            }
        }

        /// <summary>
        /// The title of the source.
        /// </summary>
        public override string Title
        {
            get
            {
                // A null title falls back to the source name. Setting null restores the fallback.
                if (mTitle == null)
                {
                    return Name;
                }
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        /// <summary>
        /// The descriptive text that applies to the source.
        /// </summary>
        public override DocBookFragment Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        /// <summary>
        /// The ordered list of topics at the top level of the document. 
        /// </summary>
        public List<string> Contents
        {
            get
            {
                // Holds topic names, not objects. Every name must match a topic in Topics, or
                // building the contents fails on the dictionary lookup.
                return mContents;
            }
            set
            {
                mContents = value;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The key string for topic items, shared by filters, annotations, link ids and layout
        /// lookups. Changing it breaks the matching of stored filter and annotation item types.
        /// </summary>
        public const string TopicItems = "Topics";

        private List<DocumentTopic> mTopics;
        private bool mExcludeAllTopics;
        private DocBookFragment mDescription;
        private string mTitle;
        private List<string> mContents;

        #endregion
    }
}
