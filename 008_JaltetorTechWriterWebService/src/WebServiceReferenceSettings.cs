/*
 * Holds a project's web service output options and the three lists of topic layouts, in a form
 * XmlSerializer can save and reload. The constructor leaves the layout lists empty, which suits
 * deserialization. CreateDefaultSettings fills them from WebServiceLayoutFactory for a new
 * project. AreTopicsMerged tells callers whether method topics are combined.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// The web service topic layouts and options of a project, stored with its output settings.
    /// </summary>
    public class WebServiceReferenceSettings
    {
        /// <summary>
        /// Set up here so that a new or deserialized instance starts with empty lists rather than
        /// null.
        /// </summary>
        private List<LayoutSetting> mWebServiceLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mMethodLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mMethodSummaryLayoutSettings = new List<LayoutSetting>();

        public WebServiceReferenceSettings()
        {
            // As in WebServiceProject, prefixes are shown unless turned off.
            IncludePrefixOnObjects = true;
        }

        public bool IncludePrefixOnObjects { get; set; }
        /// <summary>
        /// Unlike IncludePrefixOnObjects, these start as false.
        /// </summary>
        public bool IncludeNestedElements { get; set; }
        public bool OmitContentModelCompositor { get; set; }
        public bool MergeMethodTopics { get; set; }

        /// <summary>
        /// The item type is named so that XmlSerializer can read and write the entries as
        /// WebServiceLayoutSetting elements.
        /// </summary>
        [XmlArrayItem(typeof(WebServiceLayoutSetting))]
        public List<LayoutSetting> WebServiceLayoutSettings
        {
            get { return mWebServiceLayoutSettings; }
            set { mWebServiceLayoutSettings = value; }
        }

        [XmlArrayItem(typeof(WebServiceLayoutSetting))]
        public List<LayoutSetting> MethodLayoutSettings
        {
            get { return mMethodLayoutSettings; }
            set { mMethodLayoutSettings = value; }
        }

        [XmlArrayItem(typeof(WebServiceLayoutSetting))]
        public List<LayoutSetting> MethodSummaryLayoutSettings
        {
            get { return mMethodSummaryLayoutSettings; }
            set { mMethodSummaryLayoutSettings = value; }
        }

        public bool AreTopicsMerged(string itemType)
        {
            // Example: with MergeMethodTopics on, the method item type gives true and every other
            // item type gives false.
            return itemType == WebServiceSource.MethodItems && MergeMethodTopics;
        }

        /// <summary>
        /// Use this rather than the constructor when the default layouts are wanted.
        /// </summary>
        public static WebServiceReferenceSettings CreateDefaultSettings()
        {
            WebServiceReferenceSettings settings = new WebServiceReferenceSettings();
            settings.WebServiceLayoutSettings = WebServiceLayoutFactory.GetDefaultWebServiceSettings();
            settings.MethodLayoutSettings = WebServiceLayoutFactory.GetDefaultMethodSettings();
            settings.MethodSummaryLayoutSettings = WebServiceLayoutFactory.GetDefaultMethodSummarySettings();
            return settings;
        }
    }
}
