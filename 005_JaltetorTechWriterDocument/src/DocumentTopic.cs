using Jaltetor.TechWriter.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// Represents a topic to be used in one or more layouts.
    /// </summary>
    public class DocumentTopic : IDescribable, IComparable
    {
        /// <summary>
        /// Used to store the value of the Contents property.
        /// </summary>
        private DocBookFragment mContents;

        /// <summary>
        /// Used to store the value of the Exclude property.
        /// </summary>
        private bool mExclude;

        /// <summary>
        /// Used to store the value of the Title property.
        /// </summary>
        private string mTitle;

        /// <summary>
        /// Used to store the value of the TopicName property.
        /// </summary>
        private string mTopicName;

        /// <summary>
        /// Used to store the value of the Subtopics property.
        /// </summary>
        private List<string> mSubtopics;

        /// <summary>
        /// Used to store the value of the UserDefinedComments property.
        /// </summary>
        private DocBookFragmentMap mUserDefinedComments;

        /// <summary>
        /// Initializes a new instance of the DocumentTopic class.
        /// </summary>
        public DocumentTopic()
        {
            // Contents starts as DocBookFragment.Empty rather than null, while UserDefinedComments
            // is left null until set, so callers must check it before use.
            mContents = DocBookFragment.Empty;
            mSubtopics = new List<string>();
        }

        /// <summary>
        /// Gets the unique identifier for this topic.
        /// </summary>
        /// <value>By default, the name is the same as the topic name.</value>
        public string Name
        {
            // Name reads the same field as TopicName, so renaming a topic changes its key in any
            // dictionary built by ListToDictionary and its sort position in CompareTo.
            get { return mTopicName; }
        }

        /// <summary>
        /// Gets the globally unique name of this topic.
        /// </summary>
        /// <value>By default, the global name is equivalent to the value of the Name 
        /// property.</value>
        public string GlobalName
        {
            get { return Name; }
        }

        /// <summary>
        /// Gets or sets the name of the topic.
        /// </summary>
        /// <value>The name of the topic as used in techwriter.tw files and found in the map files.</value>
        public string TopicName
        {
            get { return mTopicName; }
            set { mTopicName = value; }
        }

        /// <summary>
        /// Gets or sets the contents of the topic in DocBook format.
        /// </summary>
        /// <value>The contents in DocBook format.</value>
        [XmlIgnore]
        public DocBookFragment Description
        {
            // Description is an alias of Contents and is marked XmlIgnore so the same value is not
            // serialized twice.
            get { return Contents; }
            set { Contents = value; }
        }

        /// <summary>
        /// Gets or sets the contents of the topic.
        /// </summary>
        /// <value>The contents.</value>
        public DocBookFragment Contents
        {
            get { return mContents; }
            set { mContents = value; }
        }

        /// <summary>
        /// Gets or sets the title of the topic.
        /// </summary>
        /// <value>The title of the topic meant for user readability.</value>
        public string Title
        {
            get
            {
                // A null title falls back to the topic name, so setting Title to null restores the
                // default; an empty string is kept and does not fall back.
                return (mTitle == null) ? mTopicName : mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        /// <summary>
        /// Indicates whether or not this topic is excluded from topic lists.
        /// </summary>
        /// <value>Topics that are excluded are not shown in the layout window of the GUI
        /// as they are not meant to be shown in documentation.</value>
        [XmlIgnore]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }

        /// <summary>
        /// Gets or sets the collection of subtopics used by this object.
        /// </summary>
        /// <value>The list of subtopics that are referenced using the special 
        /// TW_SHOW_SUBTOPICS keyword within the topic's body.</value>
        public List<string> Subtopics
        {
            get { return mSubtopics; }
            set { mSubtopics = value; }
        }

        /// <summary>
        /// Gets or sets the collection of user-defined comments.
        /// </summary>
        /// <value>The dictionary of user-defined comments, each a DocBookFragment indexed
        /// by a uniquely identifying name.</value>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        /// <summary>
        /// Gets a dictionary representation of the list of DocumentTopics passed in.
        /// </summary>
        /// <param name="topics">The list to convert to a dictionary.</param>
        /// <returns>A dictionary of DocumentTopic objects, each with a key of its Name property.</returns>
        public static Dictionary<string, DocumentTopic> ListToDictionary(List<DocumentTopic> topics)
        {
            Dictionary<string, DocumentTopic> topicDictionary = new Dictionary<string, DocumentTopic>();

            // A null list throws NullReferenceException here, and a null topic throws when its
            // Name is read.
            foreach (DocumentTopic topic in topics)
            {
                // A topic with a null Name makes ContainsKey throw ArgumentNullException rather
                // than reaching the duplicate check.
                if (!topicDictionary.ContainsKey(topic.Name))
                {
                    topicDictionary.Add(topic.Name, topic);
                }
                else
                {
                    // Duplicates are rejected rather than overwritten, so the whole conversion
                    // fails and no partial dictionary is returned.
                    throw new InvalidOperationException(
                        String.Format(
                            "Attempted to add more than one topic with the same name, '{0}', to the collection.",
                            topic.Name));
                }
            }

            return topicDictionary;
        }

        /// <summary>
        /// Clones the topic via memberwise cloning.
        /// </summary>
        /// <returns>A new DocumentTopic</returns>
        public IDescribable Clone()
        {
            // The copy is shallow: Contents, Subtopics and UserDefinedComments are shared with the
            // original, so adding a subtopic to the clone also adds it to this topic.
            return this.MemberwiseClone() as IDescribable;
        }

        /// <summary>
        /// Compares this instance to a specified object and returns an indication of their relative
        /// values.
        /// </summary>
        /// <param name="obj">An object to compare, or null.</param>
        /// <returns>A signed number indicating the relative values of this instance and obj.</returns>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DocumentTopic other = obj as DocumentTopic;

            if (other == null)
            {
                throw new ArgumentException("Must be of type DocumentTopic.", "obj");
            }

            // Unnamed topics cannot be ordered, so sorting a list that holds any topic without a
            // name throws.
            if (Name == null || other.Name == null)
            {
                throw new InvalidOperationException("Cannot compare unnamed objects.");
            }

            // string.CompareTo uses culture-sensitive comparison, so the order can differ from the
            // ordinal key order of the dictionary.
            return Name.CompareTo(other.Name);
        }
    }
}
