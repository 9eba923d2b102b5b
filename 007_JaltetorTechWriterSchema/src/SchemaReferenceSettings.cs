/*
 * Holds the options that shape generated schema reference topics: boolean switches for merging,
 * grouping, omitting, prefixing and sorting, plus nine lists of layout settings, one for each kind
 * of topic page and summary page. Each public property wraps a private field, and the lists are
 * serialized with SchemaLayoutSetting as the item type. The plain constructor leaves every layout
 * list empty. CreateDefaultSettings fills each list with the defaults from SchemaLayoutFactory.
 * AreTopicsMerged maps a category label to the matching merge flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	public class SchemaReferenceSettings
	{
		private bool mIncludeNestedElements;
		private bool mOmitAttributeTopics;

        /// <summary>
        /// These four merge flags can be read by category label through AreTopicsMerged as well as
        /// through their own properties.
        /// </summary>
        private bool mMergeAttributeTopics;
        private bool mMergeElementTopics;
        private bool mMergeComplexTypeTopics;
        private bool mMergeSimpleTypeTopics;

		private bool mSortNonSequencedContents;
		private bool mApplyDefinitionStyles;
		private bool mIncludePrefixOnObjects;
		private bool mGroupLocalElementsByParent;
		private bool mGroupLocalAttributesByParent;
		private bool mOmitComplexTypeCompositors;
		private bool mOmitElementCompositors;

		/// <summary>
		/// Each list starts empty, so a getter returns null only after a setter has assigned null.
		/// The setters replace the list reference rather than adding items to the existing list.
		/// </summary>
		private List<LayoutSetting> mSchemaLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mElementLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mAttributeLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mComplexTypeLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mSimpleTypeLayoutSettings = new List<LayoutSetting>();

		private List<LayoutSetting> mElementSummaryLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mAttributeSummaryLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mComplexTypeSummaryLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mSimpleTypeSummaryLayoutSettings = new List<LayoutSetting>();

        /// <summary>
        /// Only sorting of non-sequenced contents and definition styles start as true. Every other
        /// flag keeps the bool default of false until it is set.
        /// </summary>
        public SchemaReferenceSettings()
        {
            mSortNonSequencedContents = true;
            mApplyDefinitionStyles = true;
        }

		public bool IncludeNestedElements
		{
			get { return mIncludeNestedElements; }
			set { mIncludeNestedElements = value; }
		}

		public bool OmitComplexTypeCompositors
		{
			get { return mOmitComplexTypeCompositors; }
			set { mOmitComplexTypeCompositors = value; }
		}

		public bool OmitElementCompositors
		{
			get { return mOmitElementCompositors; }
			set { mOmitElementCompositors = value; }
		}

		public bool OmitAttributeTopics
		{
			get { return mOmitAttributeTopics; }
			set { mOmitAttributeTopics = value; }
		}

		public bool MergeAttributeTopics
		{
			get { return mMergeAttributeTopics; }
			set { mMergeAttributeTopics = value; }
		}

		public bool MergeElementTopics
		{
			get { return mMergeElementTopics; }
			set { mMergeElementTopics = value; }
		}

		public bool MergeComplexTypeTopics
		{
			get { return mMergeComplexTypeTopics; }
			set { mMergeComplexTypeTopics = value; }
		}

		public bool MergeSimpleTypeTopics
		{
			get { return mMergeSimpleTypeTopics; }
			set { mMergeSimpleTypeTopics = value; }
		}

		public bool SortNonSequencedContents
		{
			get { return mSortNonSequencedContents; }
			set { mSortNonSequencedContents = value; }
		}

		public bool ApplyDefinitionStyles
		{
			get { return mApplyDefinitionStyles; }
			set { mApplyDefinitionStyles = value; }
		}

		public bool IncludePrefixOnObjects
		{
			get { return mIncludePrefixOnObjects; }
			set { mIncludePrefixOnObjects = value; }
		}

		public bool GroupLocalElementsByParent
		{
			get { return mGroupLocalElementsByParent; }
			set { mGroupLocalElementsByParent = value; }
		}

		public bool GroupLocalAttributesByParent
		{
			get { return mGroupLocalAttributesByParent; }
			set { mGroupLocalAttributesByParent = value; }
		}

		/// <summary>
		/// XmlArrayItem tells the XML serializer to read and write each entry of this list as a
		/// SchemaLayoutSetting. The same attribute is on all nine layout lists.
		/// </summary>
		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> SchemaLayoutSettings
		{
			get { return mSchemaLayoutSettings; }
			set { mSchemaLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> ElementLayoutSettings
		{
			get { return mElementLayoutSettings; }
			set { mElementLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> AttributeLayoutSettings
		{
			get { return mAttributeLayoutSettings; }
			set { mAttributeLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> ComplexTypeLayoutSettings
		{
			get { return mComplexTypeLayoutSettings; }
			set { mComplexTypeLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> SimpleTypeLayoutSettings
		{
			get { return mSimpleTypeLayoutSettings; }
			set { mSimpleTypeLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> ElementSummaryLayoutSettings
		{
			get { return mElementSummaryLayoutSettings; }
			set { mElementSummaryLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> AttributeSummaryLayoutSettings
		{
			get { return mAttributeSummaryLayoutSettings; }
			set { mAttributeSummaryLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> ComplexTypeSummaryLayoutSettings
		{
			get { return mComplexTypeSummaryLayoutSettings; }
			set { mComplexTypeSummaryLayoutSettings = value; }
		}

		[XmlArrayItem(typeof(SchemaLayoutSetting))]
		public List<LayoutSetting> SimpleTypeSummaryLayoutSettings
		{
			get { return mSimpleTypeSummaryLayoutSettings; }
			set { mSimpleTypeSummaryLayoutSettings = value; }
		}

		/// <summary>
		/// The label must match exactly, including case and spacing. For example, "Elements"
		/// returns MergeElementTopics and "Complex Types" returns MergeComplexTypeTopics. A label
		/// such as "elements", any other string, or null falls through the switch and returns
		/// false.
		/// </summary>
		public bool AreTopicsMerged(string itemType)
		{
			switch (itemType)
			{
				case "Elements": return MergeElementTopics;
				case "Attributes": return MergeAttributeTopics;
				case "Complex Types": return MergeComplexTypeTopics;
				case "Simple Types": return MergeSimpleTypeTopics;
			}

			return false;
		}
        /// <summary>
        /// Builds a fresh instance and replaces each of its nine lists with the factory defaults.
        /// The boolean flags keep their constructor values, so sorting and definition styles are on
        /// and every other option is off.
        /// </summary>
        public static SchemaReferenceSettings CreateDefaultSettings()
        {
          # region Create the Default settings code.
      SchemaReferenceSettings settings = new SchemaReferenceSettings();

      settings.SchemaLayoutSettings = SchemaLayoutFactory.GetDefaultSchemaSettings();
      settings.ElementLayoutSettings = SchemaLayoutFactory.GetDefaultElementSettings();
      settings.AttributeLayoutSettings = SchemaLayoutFactory.GetDefaultAttributeSettings();
      settings.ComplexTypeLayoutSettings = SchemaLayoutFactory.GetDefaultComplexTypeSettings();
      settings.SimpleTypeLayoutSettings = SchemaLayoutFactory.GetDefaultSimpleTypeSettings();
      
      settings.ElementSummaryLayoutSettings = SchemaLayoutFactory.GetDefaultElementSummarySettings();
      settings.AttributeSummaryLayoutSettings = SchemaLayoutFactory.GetDefaultAttributeSummarySettings();
      settings.ComplexTypeSummaryLayoutSettings = SchemaLayoutFactory.GetDefaultComplexTypeSummarySettings();
      settings.SimpleTypeSummaryLayoutSettings = SchemaLayoutFactory.GetDefaultSimpleTypeSummarySettings();

      # endregion
      return settings;
    }
	}
}
