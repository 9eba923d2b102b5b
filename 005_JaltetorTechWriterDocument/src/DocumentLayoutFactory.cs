/*
 * Builds, once per type load, the fixed catalog of layout properties a topic can show and the
 * default settings for them, and hands both out through static getters. The catalog is keyed by
 * each property's Id and is filled in DefaultOrder. Both getters return the same shared instances
 * on every call, so a caller that edits either collection changes it for every later caller.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    public class DocumentLayoutFactory
    {

        private static OrderedDictionary<String, LayoutProperty> mTopicLayoutProperties = InitializeTopicProperties();

        private static List<LayoutSetting> mDefaultTopicSettings = InitializeDefaultTopicSettings();

        private static OrderedDictionary<String, LayoutProperty> InitializeTopicProperties()
        {
            OrderedDictionary<String, LayoutProperty> properties = new OrderedDictionary<String, LayoutProperty>();


            DocumentLayoutProperty item;
            // Post-increment gives Name 1, Contents 2 and User Defined 3; inserting a property
            // between them shifts every later DefaultOrder.
            int order = 1;

            item = new DocumentLayoutProperty();
            item.DocumentPropertyType = DocumentLayoutPropertyType.Name;
            item.Caption = "Name";
            item.Display = LayoutPropertyDisplay.RequiredOnly;
            item.DefaultOrder = order++;
            item.HeadingTextId = "TopicNameHeading";
            properties.Add(item.Id, item);

            item = new DocumentLayoutProperty();
            item.DocumentPropertyType = DocumentLayoutPropertyType.Contents;
            item.Caption = "Contents";
            item.Display = LayoutPropertyDisplay.RequiredOnly;
            item.DefaultOrder = order++;
            item.CanEdit = true;
            properties.Add(item.Id, item);


            item = new DocumentLayoutProperty();
            item.DocumentPropertyType = DocumentLayoutPropertyType.UserDefined;
            item.Caption = "User Defined";
            item.Display = LayoutPropertyDisplay.Optional;
            item.DefaultOrder = order++;
            item.CanEdit = true;
            properties.Add(item.Id, item);

            return properties;
        }

        private static List<LayoutSetting> InitializeDefaultTopicSettings()
        {
            List<LayoutSetting> settings = new List<LayoutSetting>();


            DocumentLayoutSetting item;

            // Only Contents gets a default setting, and it hides that property's heading; Name and
            // User Defined have no entry here.
            item = new DocumentLayoutSetting(DocumentLayoutPropertyType.Contents);
            item.OmitHeading = true;
            settings.Add(item);

            return settings;
        }

        public static OrderedDictionary<String, LayoutProperty> GetTopicLayoutProperties()
        {
            return mTopicLayoutProperties;
        }

        public static List<LayoutSetting> GetDefaultTopicSettings()
        {
            return mDefaultTopicSettings;
        }
    }

}
