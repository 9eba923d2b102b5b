using System.Collections.Generic;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// The per-project layout options for document topics. The project's output settings are
    /// searched for an instance of this type.
    /// </summary>
    public class DocumentReferenceSettings
    {
        /// <summary>
        /// Create an instance of DocumentReferenceSettings.
        /// </summary>
        public DocumentReferenceSettings()
        {
        }

        /// <summary>
        /// The set of LayoutSetting objects as specified in the options dialog.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(DocumentLayoutSetting))]
        public List<LayoutSetting> TopicLayoutSettings
        {
            get
            {
                return mTopicLayoutSettings;
            }
            set
            {
                mTopicLayoutSettings = value;
            }
        }

        /// <summary>
        /// Create a populated set of document reference settings.
        /// </summary>
        /// <returns>The new settings.</returns>
        public static DocumentReferenceSettings CreateDefaultSettings()
        {
            DocumentReferenceSettings settings = new DocumentReferenceSettings();
            // The defaults are cloned so that later edits to the project's settings cannot change
            // the factory's shared default list.
            settings.TopicLayoutSettings = CloneList(DocumentLayoutFactory.GetDefaultTopicSettings());
            return settings;
        }

        private static List<LayoutSetting> CloneList(List<LayoutSetting> list)
        {
            List<LayoutSetting> clone = new List<LayoutSetting>();
            foreach (LayoutSetting setting in list)
            {
                // Each setting is cloned one at a time, so the new list shares no setting objects
                // with the source list.
                clone.Add(setting.Clone());
            }
            return clone;
        }

        private List<LayoutSetting> mTopicLayoutSettings = new List<LayoutSetting>();
    }
}
