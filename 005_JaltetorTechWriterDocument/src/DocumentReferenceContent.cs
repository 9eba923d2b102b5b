using System;
using System.Collections.Generic;
using System.Xml;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// Implements the Content class interface for document Sources. Implements the XML topic
    /// generation code.
    /// </summary>
    public class DocumentReferenceContent : Content
    {
        /// <summary>
        /// The default element text values.
        /// </summary>
        public override SortedDictionary<string, string> TextMap
        {
            get
            {
                return mTextMap;
            }
            set
            {
                mTextMap = value;
            }
        }

        /// <summary>
        /// Create an instance of the DocumentReferenceContent class.
        /// </summary>
        /// <param name="project">The project with which the content should be associated.</param>
        public DocumentReferenceContent(Project project)
            : base(project)
        {
            // base(project) has already run by this point, so this check only covers code after
            // the base constructor.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            object[] settingsList = project.GetOutputSettings();
            // The first DocumentReferenceSettings found is used. Projects without one cannot
            // create this content.
            foreach (object o in settingsList)
            {
                DocumentReferenceSettings docSettings = o as DocumentReferenceSettings;
                if (docSettings != null)
                {
                    mSettings = docSettings;
                    break;
                }
            }
            if (mSettings == null)
            {
                throw new ArgumentException("Could not locate settings in project.", "project");
            }
            Name = "Document Reference";
            // Topics are not numbered automatically in this content.
            AutonumberTopics = false;
            mFriendlyIdMap = new Dictionary<string, string>();
            mReverseIdMap = new Dictionary<string, string>();
            mProject = project;
            // The project language selects the custom text file merged over the embedded defaults.
            mTextMap = DocumentSource.GetLanguageText(project.Language);
        }

        /// <summary>
        /// Append the content-specific options controls to the primary options controls.
        /// </summary>
        /// <param name="sources">The sources contained in the project.</param>
        /// <param name="options">The options control list to modify.</param>
        public static new void GetOptionsControls(List<Source> sources, List<IOptionsControl> options)
        {
            bool attributes = false;
            foreach (Source source in sources)
            {
                DocumentSource db = source as DocumentSource;
                if (db != null)
                {
                    // The topic options page is added at most once, and only when some document
                    // source has topics that are not all excluded.
                    if (!db.ExcludeAllTopics && db.Topics.Count > 0)
                    {
                        attributes = true;
                    }
                }
            }
            if (attributes)
            {
                options.Add(new TopicOptionsControl());
            }
        }

        /// <summary>
        /// The name of the source referred to by this reference content instance. Setting this
        /// property changes the properties selectable in the style sheet window.
        /// </summary>
        public override string Source
        {
            get
            {
                return mSourceName;
            }
            set
            {
                mSourceName = value;
            }
        }

        private static Dictionary<string, Source> MakeSourceMap(List<Source> sources)
        {
            Dictionary<string, Source> sourceMap = new Dictionary<string, Source>();
            foreach (Source source in sources)
            {
                // Dictionary.Add throws on duplicate source names, so source names must be unique
                // within a project.
                sourceMap.Add(source.Name, source);
            }
            return sourceMap;
        }

        /// <summary>
        /// Construct the actual print file contents in XML.
        /// </summary>
        /// <param name="sources">The Sources from which the contents to will be created.</param>
        /// <param name="writer">The XmlWriter to use to the print file contents.</param>
        public override void Map(List<Source> sources, XmlWriter writer)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (mSourceName == null)
            {
                throw new InvalidOperationException("Source property must be set.");
            }
            Dictionary<string, Source> sourceMap = MakeSourceMap(sources);
            // Throws KeyNotFoundException if no source has that name. A source of a different type
            // reaches the overload below as null and throws ArgumentNullException.
            Map(sourceMap[mSourceName] as DocumentSource, writer);
        }

        /// <summary>
        /// Construct the actual print file contents in XML.
        /// </summary>
        /// <param name="source">The Source from which the contents to will be created.</param>
        /// <param name="writer">The XmlWriter to use to the print file contents.</param>
        public void Map(DocumentSource source, XmlWriter writer)
        {
            // Create a part for the source
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            GenerateAllTopics(writer, source);
            // Closes an element that this method did not open, so the caller must leave one
            // element open on the writer.
            writer.WriteEndElement();
        }

        private void MapTopic(XmlWriter writer, DocumentTopic topic)
        {
            GenerateItemTopic(writer, mSource, topic, false, null, null);
            // Each topic's element is kept open until all of its subtopics are written, so the
            // nested XML mirrors the topic tree.
            foreach (string subtopicName in topic.Subtopics)
            {
                DocumentTopic subtopic = mTopicMap[subtopicName];
                MapTopic(writer, subtopic);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write a reference topic.
        /// </summary>
        /// <param name="writer">The writer on which to write the topic.</param>
        /// <param name="source">The source from which the topic is coming.</param>
        /// <param name="item">The item for which the topic should be created.</param>
        /// <param name="forEditing">True if the topic contents should show the annotations,
        /// false otherwise.</param>
        /// <param name="boundAnnotationIds">The map of annotation ids.</param>
        /// <param name="boundAnnotations">The map of annotations associated with the ids.</param>
        public override string GenerateItemTopic(XmlWriter writer, Source source, IDescribable item, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
        {
            if (mItemGenerator == null)
            {
                // The generator is created lazily and reused, so it keeps the source from the
                // first call even when later calls pass a different one.
                mItemGenerator = new LayoutGenerator(mProject, source, mSettings.TopicLayoutSettings, DocumentLayoutFactory.GetTopicLayoutProperties(), mTextMap);
            }
            string idRef = mProject.LinkManager.GenerateIdRef(item.Name, DocumentSource.TopicItems, source);
            mItemGenerator.EnableEditing = forEditing;
            mItemGenerator.BoundAnnotationIds = boundAnnotationIds;
            mItemGenerator.BoundAnnotations = boundAnnotations;
            mItemGenerator.WriteAbbreviatedTitleDelegate = WriteAbbreviatedTopicTitle;
            mItemGenerator.GenerateTopic(writer, this, item, idRef, null, null);
            // Only the editing path closes the topic element here. Otherwise the caller, for
            // example MapTopic, closes it after writing any subtopics.
            if (forEditing)
            {
                writer.WriteEndElement();
            }
            return idRef;
        }

        private void WriteAbbreviatedTopicTitle(LayoutGenerator generator, XmlWriter writer, Content content, IDescribable item)
        {
            writer.WriteElementString("titleabbrev", item.Title);
        }

        /// <summary>
        /// Check to see if the content will merge the topics of different types.
        /// </summary>
        /// <param name="itemType">The type of item for which a merged topic check
        /// is being made.</param>
        /// <returns>True if the topics are merged, false otherwise.</returns>
        public override bool AreTopicsMerged(string itemType)
        {
            return false;
        }

        /// <summary>
        /// Get the list of topics that will be constructed from this Source.
        /// </summary>
        /// <param name="source">The Source from which the topics will be extracted.</param>
        /// <param name="showFiltered">True if items that are filtered should be shown, false if
        /// they should be hidden.</param>
        /// <returns>The list of topics.</returns>
        public override List<Topic> GetTopics(Source source, bool showFiltered)
        {
            // Initialize the list.
            DocumentSource documentSource = source as DocumentSource;
            // Throws NullReferenceException when the source is not a DocumentSource.
            Dictionary<string, DocumentTopic> topicMap = DocumentTopic.ListToDictionary(documentSource.Topics);
            List<Topic> topics = new List<Topic>();
            LoadTopics(documentSource, topics, topicMap, documentSource.Contents, showFiltered, 0);
            return topics;
        }

        /// <summary>
        /// Recursively load the newly-created topics into the list of topics for the project.
        /// </summary>
        private void LoadTopics(DocumentSource source, List<Topic> topics, Dictionary<string, DocumentTopic> topicMap, List<string> subtopics, bool showFiltered, int level)
        {
            foreach (string name in subtopics)
            {
                DocumentTopic topic = topicMap[name];
                // An excluded topic hides its whole subtree, because recursion happens only inside
                // this branch.
                if (!topic.Exclude || showFiltered)
                {
                    Topic menuTopic = new Topic();
                    menuTopic.Title = topic.Title;
                    menuTopic.Context = topic;
                    menuTopic.Source = source;
                    menuTopic.Level = level;
                    menuTopic.Id = mProject.LinkManager.GenerateId(topic.Name, DocumentSource.TopicItems, source);
                    menuTopic.TopicType = TopicType.Page;
                    topics.Add(menuTopic);
                    // The same layout settings are fetched again for each topic. Every setting
                    // marked MakeSubtopic adds a section one level below its page.
                    List<LayoutSetting> itemSettings = source.GetItemSettings(mProject, DocumentSource.TopicItems);
                    foreach (LayoutSetting setting in itemSettings)
                    {
                        if (setting.MakeSubtopic)
                        {
                            menuTopic = new Topic();
                            menuTopic.Title = setting.Heading;
                            menuTopic.Context = topic;
                            menuTopic.Source = source;
                            menuTopic.Id = mProject.LinkManager.GenerateSubtopicId(setting.Id, topic.Name, DocumentSource.TopicItems, source);
                            menuTopic.Level = level + 1;
                            menuTopic.TopicType = TopicType.Section;
                            menuTopic.SubtopicId = setting.Id;
                            topics.Add(menuTopic);
                        }
                    }
                    // Subtopics follow the page and its sections, giving a depth-first order in
                    // which child pages sit at level + 1.
                    LoadTopics(source, topics, topicMap, topic.Subtopics, showFiltered, level + 1);
                }
            }
        }

        private string mSourceName;                                 // The name of the source to be included.
        private DocumentSource mSource;                             // The document source.
        private Project mProject;                                   // The project with which the reference is associated.
        private Dictionary<string, Annotation> mAnnotationMap;      // The map of annotation ids to annotations.
        private SortedDictionary<string, string> mTextMap;          // The language-specific text map for elements.
        private Dictionary<string, DocumentTopic> mTopicMap;        // The map of topic names to objects.
        private Dictionary<string, string> mFriendlyIdMap;          // The map of data model ids to friendly ids.
        private Dictionary<string, string> mReverseIdMap;           // The map of friendly ids to data model ids.
        private LayoutGenerator mItemGenerator;
        DocumentReferenceSettings mSettings;
    }
}
