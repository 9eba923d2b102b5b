/*
 * Writes one DocBook section per documented item by walking an ordered list of layout settings,
 * each naming a property, and rendering that property as an inline section, a table or a variable
 * list. For each property it first asks optional caller-supplied delegates for a heading, status,
 * listing length or rendered output. A delegate result of Unknown, null or -1 means "not handled",
 * and the generator then reads the item's public property by reflection. Text and DocBook values
 * pass through the project's annotation manager, which supplies user-edited replacements and is
 * refreshed with the generated default each time. When editing is enabled, each annotated value
 * gets a numeric xml:id recorded in BoundAnnotations. GenerateTopic is the entry point, and it
 * sets the item type that later type and name lookups depend on.
 */
namespace Jaltetor.TechWriter.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Layout generator that turns a layout definition into DocBook XML.
    /// </summary>
    public class LayoutGenerator
    {
        #region Types

        /// <summary>
        /// Delegate that builds a property heading.
        /// </summary>
        public delegate string BuildPropertyHeading(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item);

        /// <summary>
        /// Delegate that gets the length of a listing.
        /// </summary>
        public delegate int GetListingLength(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item);

        /// <summary>
        /// Delegate that gets the status of a listing property.
        /// </summary>
        public delegate PropertyStatus GetListingPropertyStatus(Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item);

        /// <summary>
        /// Delegate that gets the status of a property.
        /// </summary>
        public delegate PropertyStatus GetPropertyStatus(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item);

        /// <summary>
        /// Delegate that writes an abbreviated title.
        /// </summary>
        public delegate void WriteAbbreviatedTitle(LayoutGenerator generator, XmlWriter writer, Content content, IDescribable item);
        
        /// <summary>
        /// Delegate that writes a property.
        /// </summary>
        public delegate PropertyStatus WriteListingProperty(LayoutGenerator generator, XmlWriter writer, Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item);
        
        /// <summary>
        /// Delegate that writes a property.
        /// </summary>
        public delegate PropertyStatus WriteProperty(LayoutGenerator generator, XmlWriter writer, Content content, LayoutSetting setting, LayoutProperty property, IDescribable item);

        /// <summary>
        /// Enumeration of property status indicators.
        /// </summary>
        public enum PropertyStatus
        {
            /// <summary>
            /// No output/omit it.
            /// </summary>
            None,
            
            /// <summary>
            /// Property is handled.
            /// </summary>
            Handled,

            /// <summary>
            /// Property is missing.
            /// </summary>
            Missing,

            /// <summary>
            /// Property is read only.
            /// </summary>
            ReadOnly,

            /// <summary>
            /// Unkown property.
            /// </summary>
            Unknown,

            // Names the parts use for the same states.
            Ok = Handled,
            Written = Handled,
            Exists = Handled,
            /// <summary>
            /// These aliases share values with the main members, so equality tests can't tell them
            /// apart. Empty, NotExists and Missing are one value. Default, Excluded and NotDefined
            /// all equal Unknown, which every caller in this class treats as "not handled, use the
            /// default path".
            /// </summary>
            Empty = Missing,
            NotExists = Missing,
            Disabled = ReadOnly,
            Default = Unknown,
            Excluded = Unknown,
            NotDefined = Unknown
        }

        #endregion

        #region Fields

        /// <summary>
        /// TechWriter project.
        /// </summary>
        private Project mProject;

        /// <summary>
        /// List of layout settings.
        /// </summary>
        private List<LayoutSetting> mSettings;

        /// <summary>
        /// Map of layout property names.
        /// </summary>
        private OrderedDictionary<string, LayoutProperty> mPropertyMap;

        /// <summary>
        /// Map of localized text.
        /// </summary>
        private SortedDictionary<string, string> mTextMap;

        /// <summary>
        /// Flag that specifies that editing is enabled.
        /// </summary>
        private bool mEnableEditing;

        /// <summary>
        /// Delegate that builds property headings.
        /// </summary>
        private BuildPropertyHeading mBuildPropertyHeadingDelegate;

        /// <summary>
        /// Delegate that writes properties.
        /// </summary>
        private WriteProperty mWritePropertyDelegate;

        /// <summary>
        /// Delegate that writes listing properties.
        /// </summary>
        private WriteListingProperty mWriteListingPropertyDelegate;

        /// <summary>
        /// Delegate that gets listing lengths.
        /// </summary>
        private GetListingLength mGetListingLengthDelegate;

        /// <summary>
        /// Delegate that gets property status.
        /// </summary>
        private GetPropertyStatus mGetPropertyStatusDelegate;

        /// <summary>
        /// Delegate that gets listing property status.
        /// </summary>
        private GetListingPropertyStatus mGetListingPropertyStatusDelegate;

        /// <summary>
        /// Delegate that writes abbreviated titles.
        /// </summary>
        private WriteAbbreviatedTitle mWriteAbbreviatedTitleDelegate;

        /// <summary>
        /// Bound annotations.
        /// </summary>
        private Dictionary<int, Annotation> mBoundAnnotations;

        /// <summary>
        /// Identifiers of bound annotations.
        /// </summary>
        private Dictionary<string, int> mBoundAnnotationIds;
        
        /// <summary>
        /// Source.
        /// </summary>
        private Source mSource;

        /// <summary>
        /// Item type of the topic being generated. May be null.
        /// </summary>
        private string mItemType;

        /// <summary>
        /// True if generating layout for a summary.
        /// </summary>
        private bool mIsSummary;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether generating layout for a summary.
        /// </summary>
        public bool IsSummary
        {
            // Read only by WriteLayoutGrid. In a summary, editable grid cells are tagged for
            // editing only when the project also allows summary editing.
            get
            {
                return this.mIsSummary;
            }

            set
            {
                this.mIsSummary = value;
            }
        }

        /// <summary>
        /// Gets the link manager.
        /// </summary>
        /// <value>
        /// The link manager.
        /// </value>
        public LinkManager LinkManager
        {
            get
            {
                // The link manager is read from the project on every access, so the project passed
                // to the constructor must be non-null before subtopic ids are built or links are
                // mapped.
                return this.mProject.LinkManager;
            }
        }

        /// <summary>
        /// Gets whether editing is enabled.
        /// </summary>
        public bool EnableEditing
        {
            // When set, titles, editable sections and grid cells get the bind/edit role, annotated
            // values get a:type and numeric ids, missing editable properties are still written,
            // and missing descriptions are not replaced by error text.
            get
            {
                return this.mEnableEditing;
            }

            set
            {
                this.mEnableEditing = value;
            }
        }

        /// <summary>
        /// Gets or sets the BuildPropertyHeading delegate.
        /// </summary>
        public BuildPropertyHeading BuildPropertyHeadingDelegate
        {
            // Consulted by BuildHeading only when the setting has no explicit heading. Returning
            // null lets the text map supply the heading instead.
            get
            {
                return this.mBuildPropertyHeadingDelegate;
            }

            set
            {
                this.mBuildPropertyHeadingDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the WriteProperty delegate.
        /// </summary>
        public WriteProperty WritePropertyDelegate
        {
            // Called first by the section, grid and list writers with the whole property. Any
            // status other than Unknown means the delegate wrote the output itself, and the
            // default rendering is skipped.
            get
            {
                return this.mWritePropertyDelegate;
            }

            set
            {
                this.mWritePropertyDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the WriteListingProperty delegate.
        /// </summary>
        public WriteListingProperty WriteListingPropertyDelegate
        {
            // Called for every grid cell, list term and list item. Returning Unknown falls back to
            // reading the listing element by reflection.
            get
            {
                return this.mWriteListingPropertyDelegate;
            }

            set
            {
                this.mWriteListingPropertyDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the GetListingLength delegate.
        /// </summary>
        public GetListingLength GetListingLengthDelegate
        {
            // Return -1 to let GetLayoutListingLength count the listing by reflection. Any other
            // value, including 0, is used as the length as is.
            get
            {
                return this.mGetListingLengthDelegate;
            }

            set
            {
                this.mGetListingLengthDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the GetPropertyStatus delegate.
        /// </summary>
        public GetPropertyStatus GetPropertyStatusDelegate
        {
            // Return Unknown to fall back to the annotation and reflection checks in
            // GetLayoutPropertyStatus.
            get
            {
                return this.mGetPropertyStatusDelegate;
            }

            set
            {
                this.mGetPropertyStatusDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the GetListingPropertyStatus delegate.
        /// </summary>
        public GetListingPropertyStatus GetListingPropertyStatusDelegate
        {
            // Return Unknown to let GetLayoutListingPropertyStatus inspect the listing element
            // itself. A grid row is written as soon as one column reports a status other than
            // Missing.
            get
            {
                return this.mGetListingPropertyStatusDelegate;
            }

            set
            {
                this.mGetListingPropertyStatusDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the WriteAbbreviatedTitle delegate.
        /// </summary>
        public WriteAbbreviatedTitle WriteAbbreviatedTitleDelegate
        {
            // When set, it replaces the plain titleabbrev element written for main topics.
            // Subtopics always write their own titleabbrev from the setting heading.
            get
            {
                return this.mWriteAbbreviatedTitleDelegate;
            }

            set
            {
                this.mWriteAbbreviatedTitleDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the bound annotation identifier map.
        /// </summary>
        public Dictionary<string, int> BoundAnnotationIds
        {
            get
            {
                return this.mBoundAnnotationIds;
            }

            set
            {
                this.mBoundAnnotationIds = value;
            }
        }

        /// <summary>
        /// Gets or sets the bound annotation map.
        /// </summary>
        public Dictionary<int, Annotation> BoundAnnotations
        {
            // Keys are the numeric xml:id values that WriteBoundAnnotation writes. The next id is
            // the current count, so a replacement map must hold keys 0 to Count - 1 or numbering
            // can collide.
            get
            {
                return this.mBoundAnnotations;
            }

            set
            {
                this.mBoundAnnotations = value;
            }
        }

        #endregion 

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LayoutGenerator class.
        /// </summary>
        /// <param name="project">TechWriter project.</param>
        /// <param name="source">Source. May be null.</param>
        /// <param name="settings">Layout settings.</param>
        /// <param name="propertyMap">Layout property map.</param>
        /// <param name="textMap">Text map.</param>
        public LayoutGenerator(Project project, Source source, List<LayoutSetting> settings, OrderedDictionary<string, LayoutProperty> propertyMap, SortedDictionary<string, string> textMap)
        {
            // Only references are stored. The settings, property map and text map are read again
            // on each GenerateTopic call, so later changes to them affect later output.
            this.mProject = project;
            // A null source makes GetTypeOfItem use its fixed type names and makes FindItemSource
            // return null, so annotations are then looked up without a source.
            this.mSource = source;
            this.mSettings = settings;
            this.mPropertyMap = propertyMap;
            this.mTextMap = textMap;
            // Both maps start empty, so bound annotation ids count from zero for this generator.
            this.mBoundAnnotations = new Dictionary<int, Annotation>();
            this.mBoundAnnotationIds = new Dictionary<string, int>();
        }

        #endregion 

        #region Methods

        /// <summary>
        /// Generates a topic for the specified item.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Topic content.</param>
        /// <param name="item">Item.</param>
        /// <param name="topicId">Topic identifier.</param>
        /// <param name="itemType">Item type. May be null.</param>
        /// <param name="subtopicId">Subtopic identifier. May be null.</param>
        public void GenerateTopic(XmlWriter writer, Content content, IDescribable item, string topicId, string itemType = null, string subtopicId = null)
        {
            // Stored for the whole generator, not just this call. GetTypeOfItem and GetItemName
            // read it whenever the item is a Source, so it stays in effect until the next
            // GenerateTopic call.
            this.mItemType = itemType;

            // A subtopic that the content is writing (Content.GenerateItemSubtopic) takes its own
            // id, the one GetTopics defines with LinkManager.GenerateSubtopicId.
            subtopicId = subtopicId ?? content?.mSubtopicId;
            // In a subtopic the topicId argument is replaced by the subtopic reference. For a
            // Source item the name part passed to the link manager is null.
            if (subtopicId != null)
            {
                topicId = this.LinkManager.GenerateSubtopicIdRef(subtopicId, item is Source ? null : item.Name, this.GetTypeOfItem(item), this.mSource);
            }

            // The outer section is in the DocBook namespace and declares the a prefix for XLink.
            // The a:role and a:type attributes written later rely on that prefix.
            writer.WriteStartElement("section", "http://docbook.org/ns/docbook");
            writer.WriteAttributeString("xmlns:a", "http://www.w3.org/1999/xlink");

            // Only a main topic (no explicit item type) whose item type the project merges gets
            // role inline-topic, and only outside editing. Editing output always gets role topic.
            if (itemType == null && this.mProject.AreTopicsMerged(this.GetTypeOfItem(item)) && !this.EnableEditing)
            {
                writer.WriteAttributeString("role", "inline-topic");
            }
            else
            {
                writer.WriteAttributeString("role", "topic");
            }

            writer.WriteAttributeString("xml:id", topicId);

            // Defaults to the item name. A subtopic replaces it with the setting heading, and
            // either way it becomes the single keyword in the info block.
            string titleabbrev = item.Name;

            // Generate title
            if (subtopicId == null)
            {
                writer.WriteStartElement("title");

                if (this.mEnableEditing)
                {
                    writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
                }

                // The title text comes from the Title annotation, so a user-edited title is
                // written in place of item.Title.
                this.WriteAnnotatedTitle(writer, item);

                writer.WriteEndElement();

                if (this.WriteAbbreviatedTitleDelegate != null)
                {
                    this.WriteAbbreviatedTitleDelegate(this, writer, content, item);
                }
                else
                {
                    // Without the delegate the abbreviated title is the plain item name, not the
                    // annotated title.
                    writer.WriteElementString("titleabbrev", item.Name);
                }
            }
            else
            {
                // The subtopic title comes from the first setting whose Id matches. Example:
                // heading "Remarks" and item name "Widget" give title "Remarks: Widget" and
                // titleabbrev "Remarks". If no setting matches, no title is written and
                // titleabbrev stays the item name.
                foreach (LayoutSetting setting in this.mSettings)
                {
                    if (setting.Id == subtopicId)
                    {
                        titleabbrev = this.BuildHeading(content, setting, this.mPropertyMap[setting.PropertyType], item);
                        writer.WriteElementString("title", string.Format("{0}: {1}", titleabbrev, item.Name));
                        writer.WriteElementString("titleabbrev", titleabbrev);
                        break;
                    }
                }
            }

            // Generate info
            writer.WriteStartElement("info");

            writer.WriteStartElement("keywordset");
            writer.WriteElementString("keyword", titleabbrev);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Generate layouts of each property
            foreach (LayoutSetting setting in this.mSettings)
            {
                // Only the List case below uses this heading.
                string heading = string.Empty;

                // Settings whose property type is not in the property map are skipped with no
                // output and no error.
                if (this.mPropertyMap.ContainsKey(setting.PropertyType))
                {
                    // && binds tighter than ||. A main topic takes every setting not made into a
                    // subtopic, and a subtopic takes only the setting whose Id matches it.
                    if (subtopicId == null && !setting.MakeSubtopic || subtopicId != null && setting.Id == subtopicId)
                    {
                        // In a main topic this test always passes. In a subtopic with OmitMissing
                        // set, the section is kept only when an annotation record exists for it or
                        // editing is on.
                        if (!setting.OmitMissing || subtopicId == null || this.HasAnnotation(item, setting, this.mPropertyMap[setting.PropertyType]) || this.EnableEditing)
                        {
                            LayoutProperty property = this.mPropertyMap[setting.PropertyType];
                            // The status is computed once and decides both whether the section is
                            // written and whether the not-defined placeholder replaces its
                            // content.
                            PropertyStatus status = this.GetLayoutPropertyStatus(content, setting, property, item);

                            // A section is written when it is editable in editing mode, when
                            // missing values are not omitted, when the value is present, or when
                            // it is a Description the project marks as missing. Example:
                            // OmitMissing set, status Missing, editing off, property type other
                            // than Description: the test is false and nothing is written.
                            if (this.EnableEditing && property.CanEdit || (!setting.OmitMissing || status != PropertyStatus.Missing || (property.PropertyType == "Description") && this.mProject.MarkMissingDescriptions))
                            {
                                // Unknown means neither the delegate nor reflection recognised the
                                // property, and it is raised as a layout error naming the property
                                // and the item title.
                                if (status == PropertyStatus.Unknown)
                                {
                                    throw new InvalidOperationException(string.Format("Unknown property {0} referenced in {1}", setting.PropertyType, item.Title));
                                }

                                // Section and UserDefined render a single value, Grid and List
                                // render an indexed listing, and any other display value throws.
                                switch (property.Display)
                                {
                                    case LayoutPropertyDisplay.Section:
                                    case LayoutPropertyDisplay.UserDefined:
                                        writer.WriteStartElement("section");
                                        writer.WriteAttributeString("role", "inline");

                                        // A setting made into a subtopic gets no inner title,
                                        // since the subtopic title already carries its heading.
                                        if (!setting.OmitHeading && !setting.MakeSubtopic)
                                        {
                                            writer.WriteElementString("title", this.BuildHeading(content, setting, property, item));
                                        }

                                        // The nested edit section marks the editable region. It is
                                        // closed by the matching test further down, so the two
                                        // tests have to stay identical to keep the elements
                                        // balanced.
                                        if (this.mEnableEditing && property.CanEdit)
                                        {
                                            writer.WriteStartElement("section");
                                            writer.WriteAttributeString("role", "edit");
                                            writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
                                        }

                                        // The placeholder is used only when the value is missing
                                        // and not editable here. A missing Description with
                                        // MarkMissingDescriptions set goes to WriteLayoutSection
                                        // instead, which ends in WriteAnnotatedDocBook writing the
                                        // errortext element.
                                        if (status == PropertyStatus.Missing && (!this.EnableEditing || !property.CanEdit) && (property.PropertyType != "Description" || !this.mProject.MarkMissingDescriptions))
                                        {
                                            writer.WriteElementString("emphasis", this.BuildMissing(setting, property));
                                        }
                                        else
                                        {
                                            this.WriteLayoutSection(writer, content, setting, property, item);
                                        }

                                        if (this.mEnableEditing && property.CanEdit)
                                        {
                                            writer.WriteEndElement();
                                        }

                                        writer.WriteEndElement();
                                        break;

                                    case LayoutPropertyDisplay.Grid:
                                        // A length of 0 with OmitMissing set drops the whole
                                        // section. Without OmitMissing, the section is written
                                        // with the not-defined placeholder instead of a table.
                                        int listingLength = this.GetLayoutListingLength(content, setting, property, item);

                                        if (!setting.OmitMissing || listingLength != 0)
                                        {
                                            writer.WriteStartElement("section");
                                            writer.WriteAttributeString("role", "inline");
                                            // Unlike the List case, a grid always writes a title
                                            // element, even when the heading is empty.
                                            writer.WriteElementString("title", this.BuildHeading(content, setting, property, item));

                                            if (listingLength == 0)
                                            {
                                                writer.WriteElementString("emphasis", this.BuildMissing(setting, property));
                                            }
                                            else
                                            {
                                                this.WriteLayoutGrid(writer, content, setting, property, item, listingLength);
                                            }

                                            writer.WriteEndElement();
                                        }

                                        break;

                                    case LayoutPropertyDisplay.List:
                                        // The length comes from the same lookup as for grids. The
                                        // variable declared in the Grid case is reused here, since
                                        // switch sections share one scope.
                                        listingLength = this.GetLayoutListingLength(content, setting, property, item);



                                        if (!setting.OmitMissing || listingLength != 0)
                                        {
                                            writer.WriteStartElement("section");
                                            writer.WriteAttributeString("role", "inline");

                                            heading = this.BuildHeading(content, setting, property, item);

                                            // An empty or whitespace heading leaves the list
                                            // section without a title element.
                                            if (!string.IsNullOrWhiteSpace(heading))
                                            {
                                                writer.WriteElementString("title", heading);
                                            }

                                            if (listingLength == 0)
                                            {
                                                writer.WriteElementString("emphasis", this.BuildMissing(setting, property));
                                            }
                                            else
                                            {
                                                this.WriteLayoutList(writer, content, setting, property, item, listingLength);
                                            }

                                            writer.WriteEndElement();
                                        }

                                        break;

                                    default:
                                        throw new InvalidOperationException("Unexpected layout property type: " + setting.PropertyType);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the heading for the specified setting and property.
        /// </summary>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <returns>Heading.</returns>
        public string BuildHeading(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            // Precedence is an explicit setting heading, then a non-null delegate result, then the
            // text map entry for the property's HeadingTextId, and otherwise an empty string. An
            // explicit empty Heading is returned as is and blocks the later sources.
            if (setting.Heading != null)
            {
                return setting.Heading;
            }

            if (this.BuildPropertyHeadingDelegate != null)
            {
                string heading = this.BuildPropertyHeadingDelegate(content, setting, property, item);

                if (heading != null)
                {
                    return heading;
                }
            }

            // A HeadingTextId with no text map entry falls through to the empty string rather than
            // throwing.
            if (property.HeadingTextId != null && this.mTextMap.ContainsKey(property.HeadingTextId))
            {
                return this.mTextMap[property.HeadingTextId];
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a string to indicate that the property is not defined.
        /// </summary>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <returns>String.</returns>
        private string BuildMissing(LayoutSetting setting, LayoutProperty property)
        {
            // The text map must contain a NotDefined entry, because SortedDictionary's indexer
            // throws KeyNotFoundException for an absent key.
            return this.mTextMap["NotDefined"];
        }

        /// <summary>
        /// Writes layout grid.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Layout content.</param>
        /// <param name="setting">Title setting.</param>
        /// <param name="property">Title property.</param>
        /// <param name="item">Item.</param>
        /// <param name="listingLength">Length of listing.</param>
        private void WriteLayoutGrid(XmlWriter writer, Content content, LayoutSetting setting, LayoutProperty property, IDescribable item, int listingLength)
        {
            // Starts as Unknown, so without a WritePropertyDelegate the default table is always
            // written.
            PropertyStatus status = PropertyStatus.Unknown;

            if (this.WritePropertyDelegate != null)
            {
                status = this.WritePropertyDelegate(this, writer, content, setting, property, item);
            }

            // Any other status from the delegate means it wrote the grid itself, and nothing more
            // is added here.
            if (status == PropertyStatus.Unknown)
            {
                // The default grid is an informaltable with one column per column setting, a
                // header row of headings, and one body row per listing entry that has content.
                writer.WriteStartElement("informaltable");
                writer.WriteAttributeString("class", "reference");

                OrderedDictionary<string, LayoutProperty> listingProperties = property.Properties;

                // Write column widths
                foreach (LayoutSetting columnSetting in setting.Settings)
                {
                    // Width is written as a percentage string. For example, a column Width of 25
                    // becomes "25%".
                    Content.WriteColumnWidthElement(writer, string.Format("{0}%", columnSetting.Width));
                }

                // Write header 
                writer.WriteStartElement("thead");
                writer.WriteStartElement("tr");

                foreach (LayoutSetting columnSetting in setting.Settings)
                {
                    // Every column setting must name a property of the listing property. The
                    // header loop checks this before any row is written, so the body can index
                    // listingProperties directly.
                    if (!listingProperties.ContainsKey(columnSetting.PropertyType))
                    {
                        throw new InvalidOperationException(string.Format("Unknown property {0} of listing {1} referenced in {2}", columnSetting.PropertyType, setting.PropertyType, item.Title));
                    }

                    LayoutProperty listingProperty = listingProperties[columnSetting.PropertyType];

                    Content.WriteColumnHeadingElement(writer, this.BuildHeading(content, columnSetting, listingProperty, item));
                }

                writer.WriteEndElement();
                writer.WriteEndElement();

                // Write body
                writer.WriteStartElement("tbody");

                // Rows run from index 0 to listingLength - 1, and each index is passed on to the
                // status and write methods.
                for (int listingIndex = 0; listingIndex < listingLength; ++listingIndex)
                {                        
                    LayoutProperty columnProperty;
                    PropertyStatus columnStatus = PropertyStatus.Unknown;

                    // Columns are checked left to right until one is not Missing, so a row is
                    // skipped only when every column reports Missing. Example: statuses Missing,
                    // Handled, Missing stop at the second column and the row is written. With no
                    // column settings the status stays Unknown and an empty row is written.
                    foreach (LayoutSetting columnSetting in setting.Settings)
                    {
                        columnProperty = listingProperties[columnSetting.PropertyType];
                        columnStatus = this.GetLayoutListingPropertyStatus(content, setting, property, listingIndex, columnSetting, columnProperty, item);

                        if (columnStatus != PropertyStatus.Missing)
                        {
                            break;
                        }
                    }

                    if (columnStatus != PropertyStatus.Missing)
                    {
                        writer.WriteStartElement("tr");

                        foreach (LayoutSetting columnSetting in setting.Settings)
                        {
                            LayoutProperty propertyType = listingProperties[columnSetting.PropertyType];

                            writer.WriteStartElement("td");

                            // The edit decision uses the row status found above, not a per-cell
                            // status. If the first non-Missing column was ReadOnly, no cell in the
                            // row is marked editable.
                            if (columnStatus != PropertyStatus.ReadOnly && this.mEnableEditing && propertyType.CanEdit)
                            {
                                // In a summary, the cell is bound for editing only if the project
                                // allows summary editing.
                                if (!this.IsSummary || this.mProject.AllowSummaryEditing)
                                {
                                    writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
                                }
                            }

                            PropertyStatus propertyStatus = this.WriteLayoutGridProperty(writer, content, setting, property, listingIndex, columnSetting, propertyType, item);

                            // An Unknown status from the cell writer means neither the delegate
                            // nor reflection could fill the cell, and it is raised as an error
                            // naming the column, the listing and the item.
                            if (propertyStatus == PropertyStatus.Unknown)
                            {
                                throw new InvalidOperationException(string.Format("Unknown property {0} of listing {1} referenced in {2}", columnSetting.PropertyType, setting.PropertyType, item.Title));
                            }

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                // These close tbody and then informaltable, matching the order they were opened.
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes section.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Topic content.</param>
        /// <param name="setting">Title setting.</param>
        /// <param name="property">Title property.</param>
        /// <param name="item">Item.</param>
        private void WriteLayoutSection(XmlWriter writer, Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            // Same delegate-first pattern as the grid: only an Unknown result leads to the default
            // rendering.
            PropertyStatus status = PropertyStatus.Unknown;

            if (this.WritePropertyDelegate != null)
            {
                status = this.WritePropertyDelegate(this, writer, content, setting, property, item);
            }

            if (status == PropertyStatus.Unknown)
            {
                // UserDefined settings have no item property. Their content is the item's
                // user-defined comment named by CommentTagName, and it stays null when the setting
                // is not bound to a comment tag or no such comment exists.
                if (setting.PropertyType == "UserDefined")
                {
                    DocBookFragment userDefinedComment = null;

                    // The tag name is looked up in lower case. For example, a CommentTagName of
                    // "Remarks" is looked up as "remarks".
                    if (setting.BindToCommentTag && item.UserDefinedComments != null && item.UserDefinedComments.Contains(setting.CommentTagName.ToLowerInvariant()))
                    {
                        userDefinedComment = item.UserDefinedComments[setting.CommentTagName.ToLowerInvariant()];
                    }

                    // A null comment still goes through WriteAnnotatedDocBook, which treats it as
                    // an empty fragment, so an annotation can still supply the content.
                    this.WriteAnnotatedDocBook(writer, item, setting, property, userDefinedComment);
                }
                else
                {
                    // GenerateTopic reaches this only after the status check. Without a status
                    // delegate, that check returns Unknown (and so throws) when the item type has
                    // no property of this name.
                    PropertyInfo propertyInfo = item.GetType().GetProperty(setting.PropertyType);
                    object value = propertyInfo.GetValue(item, null);
                    DocBookFragment docBookFragment = value as DocBookFragment;

                    // DocBook values keep their markup, any other non-null value is written as its
                    // ToString text, and a null value writes nothing.
                    if (docBookFragment != null)
                    {
                        this.WriteAnnotatedDocBook(writer, item, setting, property, docBookFragment);
                    }
                    else if (value != null)
                    {
                        this.WriteAnnotatedText(writer, item, setting, property, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes list.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Topic content.</param>
        /// <param name="setting">Title setting.</param>
        /// <param name="property">Title property.</param>
        /// <param name="item">Item.</param>
        /// <param name="listingLength">Length of listing.</param>
        private void WriteLayoutList(XmlWriter writer, Content content, LayoutSetting setting, LayoutProperty property, IDescribable item, int listingLength)
        {
            PropertyStatus status = PropertyStatus.Unknown;

            if (this.WritePropertyDelegate != null)
            {
                status = this.WritePropertyDelegate(this, writer, content, setting, property, item);
            }

            // The default list needs at least one column setting, since the first one supplies the
            // term. With none, nothing is written.
            if (status == PropertyStatus.Unknown && setting.Settings.Count > 0)
            {
                OrderedDictionary<string, LayoutProperty> listingProperties = property.Properties;

                // Write list 
                writer.WriteStartElement("variablelist");

                for (int listingIndex = 0; listingIndex < listingLength; ++listingIndex)
                {                    
                    LayoutProperty columnProperty;
                    PropertyStatus columnStatus = PropertyStatus.Unknown;

                    foreach (LayoutSetting columnSetting in setting.Settings)
                    {
                        columnProperty = listingProperties[columnSetting.PropertyType];
                        columnStatus = this.GetLayoutListingPropertyStatus(content, setting, property, listingIndex, columnSetting, columnProperty, item);

                        if (columnStatus != PropertyStatus.Missing)
                        {
                            break;
                        }
                    }

                    // Each listing entry becomes a varlistentry. The first column setting fills
                    // the term, and the remaining ones fill the listitem in order. Example:
                    // settings Name, Type, Summary give term Name and a listitem with Type then
                    // Summary.
                    writer.WriteStartElement("varlistentry");

                    writer.WriteStartElement("term");

                    PropertyStatus propertyStatus = this.WriteLayoutListTermProperty(writer, content, setting, property, listingIndex, setting.Settings[0], listingProperties[setting.Settings[0].PropertyType], item);

                    if (propertyStatus == PropertyStatus.Unknown)
                    {
                        throw new InvalidOperationException(string.Format("Unknown property {0} of listing {1} referenced in {2}", setting.Settings[0].PropertyType, setting.PropertyType, item.Title));
                    }

                    writer.WriteEndElement();
                
                    writer.WriteStartElement("listitem");

                    // The loop starts at 1 because column 0 was used for the term. With a single
                    // column setting, the listitem stays empty.
                    for (int settingIndex = 1; settingIndex < setting.Settings.Count; ++settingIndex)
                    {
                        LayoutSetting propertySetting = setting.Settings[settingIndex];
                        LayoutProperty propertyType = listingProperties[propertySetting.PropertyType];

                        propertyStatus = this.WriteLayoutListItemProperty(writer, content, setting, property, listingIndex, propertySetting, propertyType, item);

                        if (propertyStatus == PropertyStatus.Unknown)
                        {
                            throw new InvalidOperationException(string.Format("Unknown property {0} of listing {1} referenced in {2}", propertySetting.PropertyType, setting.PropertyType, item.Title));
                        }
                    }
               
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes a docbook fragment.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="description">Docbook fragment.</param>
        private void WriteDocBook(XmlWriter writer, DocBookFragment description)
        {
            // A null fragment or one with no nodes writes nothing.
            if (description != null && description.Nodes.Count > 0)
            {
                // Determine if nodes need to be wrapped in a paragraph
                bool wrap = false;
                bool needPara = false;

                // If any top-level node is inline, runs of inline nodes are wrapped in para
                // elements. Inline means text, or an emphasis, link, superscript, subscript or
                // mediaobject element. A fragment made only of block elements is written
                // unwrapped.
                foreach (XmlNode node in description.Nodes) 
                {
                    if (!this.IsBlock(node))
                    {
                        wrap = true;
                        break;
                    }
                }

                foreach (XmlNode node in description.Nodes)
                {
                    // Example: nodes text, link, itemizedlist, text produce para(text, link),
                    // itemizedlist, para(text). needPara tracks whether a para is currently open.
                    if (wrap)
                    {
                        if (!this.IsBlock(node))
                        {
                            if (!needPara)
                            {
                                writer.WriteStartElement("para");
                                needPara = true;
                            }
                        }
                        else
                        {
                            if (needPara)
                            {
                                writer.WriteEndElement();
                                needPara = false;
                            }
                        }
                    }

                    bool dropNode = false;
                    // All rewriting happens on a deep clone, so the fragment held by the item or
                    // annotation keeps its links, images and line breaks.
                    XmlNode cloneNode = node.CloneNode(true);

                    // The union selects the clone itself when it is a link element, as well as
                    // link elements matched by the descendant path.
                    XmlNodeList linkNodes = cloneNode.SelectNodes("self::*[local-name()='link']|//*[local-name()='link']");
                    foreach (XmlNode linkNode in linkNodes)
                    {
                        // A linkend is mapped through the link manager to an XLink href. A link
                        // without linkend, or whose mapped href is null or empty, is unwrapped so
                        // that its children stay in place.
                        XmlNode linkAttributeNode = linkNode.Attributes.GetNamedItem("linkend");
                        XmlAttribute xlinkAttribute = null;

                        if (linkAttributeNode != null)
                        {
                            // Set the xlink:href attribute
                            xlinkAttribute = linkNode.OwnerDocument.CreateAttribute("href", "http://www.w3.org/1999/xlink");
                            xlinkAttribute.Value = this.mProject.LinkManager.MapLinkReference(linkAttributeNode.Value);
                            linkNode.Attributes.Append(xlinkAttribute);
                        }

                        if (xlinkAttribute == null || string.IsNullOrEmpty(xlinkAttribute.Value))
                        {
                            // A link with no parent is the cloned node itself. With exactly one
                            // child, that child is written in its place; otherwise the whole node
                            // is dropped. The break ends processing of the other links in this
                            // node.
                            if (linkNode.ParentNode == null)
                            {
                                // If we don't know where this link nodes' parent 
                                // and there's a single child node we can transplant,
                                // promote that node to the body, otherwise toss this node
                                if (linkNode.ChildNodes.Count == 1)
                                {
                                    cloneNode = linkNode.ChildNodes[0];
                                    dropNode = false;
                                    break;
                                }
                                else
                                {
                                    dropNode = true;
                                    break;
                                }
                            }
                            else
                            {
                                // Move the child node to replace this link 
                                foreach (XmlNode childNode in linkNode.ChildNodes.Cast<XmlNode>().ToList())
                                {
                                    linkNode.ParentNode.InsertBefore(childNode, linkNode);
                                }

                                linkNode.ParentNode.RemoveChild(linkNode);
                            }
                        }
                    }

                    // Each imagedata fileref is replaced with the id of its image cache entry. An
                    // image the cache does not return is removed from the output.
                    XmlNodeList imgNodes = cloneNode.SelectNodes("self::*[local-name()='imagedata']|//*[local-name()='imagedata']");
                    foreach (XmlNode imgNode in imgNodes)
                    {
                        XmlNode fileAttributeNode = imgNode.Attributes.GetNamedItem("fileref");
                        if (fileAttributeNode != null)
                        {
                            ImageFile imageFile = this.mProject.ImageCache.GetImageFile(fileAttributeNode.Value);

                            if (imageFile != null)
                            {
                                fileAttributeNode.Value = imageFile.Id;
                            }
                            else
                            {
                                imgNode.ParentNode.RemoveChild(imgNode);
                            }
                        }
                    }

                    // Line breaks aren't allowed in program listings
                    XmlNodeList progNodes = cloneNode.SelectNodes("self::*[local-name()='programlisting']|//*[local-name()='programlisting']");
                    // CRLF, CR and LF endings are all normalised, and the lines are joined with an
                    // lb processing instruction. Example: "a\r\nb\rc" becomes "a<?lb ?>b<?lb ?>c".
                    // The separator is added only once the builder holds text, so leading empty
                    // lines add no break.
                    foreach (XmlNode progNode in progNodes)
                    {
                        StringBuilder sb = new StringBuilder();
                        string text = progNode.InnerXml;
                        string[] lines = text.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');
                        foreach (string line in lines)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append("<?lb ?>");
                            }

                            sb.Append(line);
                        }
                        
                        progNode.InnerXml = sb.ToString();
                    }

                    if (!dropNode)
                    {
                        // A dropped node writes nothing. Otherwise the rewritten clone is written,
                        // or the link child that replaced it.
                        cloneNode.WriteTo(writer);
                    }
                }

                // This closes a para left open by a trailing run of inline nodes.
                if (wrap)
                {
                    if (needPara)
                    {
                        writer.WriteEndElement();
                        needPara = false;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified node is a block node.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <returns>True if the node is a block node.</returns>
        private bool IsBlock(XmlNode node)
        {
            // Non-element nodes such as text and whitespace count as inline, as do the five listed
            // element names. Every other element counts as a block.
            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.LocalName == "emphasis" ||
                    node.LocalName == "link" ||
                    node.LocalName == "superscript" ||
                    node.LocalName == "subscript" ||
                    node.LocalName == "mediaobject")
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the status of a layout property.
        /// </summary>
        /// <param name="setting">Setting.</param>
        /// <param name="property">Property.</param>
        /// <param name="item">Item.</param>
        /// <returns>Status.</returns>
        private PropertyStatus GetLayoutPropertyStatus(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            // Only an Unknown result from the delegate triggers the annotation and reflection
            // checks below.
            PropertyStatus result = PropertyStatus.Unknown;

            if (this.GetPropertyStatusDelegate != null)
            {
                result = this.GetPropertyStatusDelegate(content, setting, property, item);
            }

            if (result == PropertyStatus.Unknown)
            {
                // An annotation with content makes the property present even if the item's own
                // value is empty. For UserDefined settings, this is the only way to reach Handled.
                if (this.AnnotationExists(item, setting, property))
                {
                    result = PropertyStatus.Handled;
                }
                else if (property.PropertyType == "UserDefined")
                {
                    result = PropertyStatus.Missing;
                }
                else{
                    // Present means a DocBook fragment with at least one node, or a non-null value
                    // whose ToString is non-empty. Example: an empty string or a fragment with
                    // zero nodes gives Missing. A property name the item type lacks gives Unknown,
                    // which GenerateTopic turns into an exception.
                    PropertyInfo propertyInfo = item.GetType().GetProperty(setting.PropertyType);

                    if (propertyInfo != null)
                    {
                        object value = propertyInfo.GetValue(item, null);
                        DocBookFragment docBookFragment = value as DocBookFragment;

                        if (docBookFragment != null)
                        {
                            if (docBookFragment.Nodes.Count == 0)
                            {
                                result = PropertyStatus.Missing;
                            }
                            else
                            {
                                result = PropertyStatus.Handled;
                            }
                        }
                        else if (value == null || value.ToString().Length == 0)
                        {
                            // Missing
                            result = PropertyStatus.Missing;
                        }
                        else
                        {
                            result = PropertyStatus.Handled;
                        }
                    }
                    else
                    {
                        result = PropertyStatus.Unknown;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes a grid-based layout property.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Content.</param>
        /// <param name="listingSetting">Title setting.</param>
        /// <param name="listingProperty">Title property.</param>
        /// <param name="listingIndex">Index into listing.</param>
        /// <param name="columnSetting">Column setting.</param>
        /// <param name="columnProperty">Column property.</param>
        /// <param name="item">Item.</param>
        private PropertyStatus WriteLayoutGridProperty(XmlWriter writer, Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            // Resolves one cell by asking the delegate first and then reading the parent item's
            // listing property by reflection. A List<string> listing writes the string at
            // listingIndex as text. Any other listing is indexed through its Item indexer, and an
            // IDescribable element has the column written from it. Anything else leaves Unknown,
            // which the grid raises as an error.
            PropertyStatus result = PropertyStatus.Unknown;

            if (this.WriteListingPropertyDelegate != null)
            {
                result = this.WriteListingPropertyDelegate(this, writer, content, listingSetting, listingProperty, listingIndex, columnSetting, columnProperty, item);
            }

            if (result == PropertyStatus.Unknown)
            {
                PropertyInfo propertyInfo = item.GetType().GetProperty(listingSetting.PropertyType);
                
                if (propertyInfo != null)
                {
                    object listValue = propertyInfo.GetValue(item, null);

                    List<string> stringList = listValue as List<string>;
                    // For a plain string list every column of the row writes the same string,
                    // since the column setting plays no part in this branch.
                    if (stringList != null)
                    {
                        writer.WriteString(stringList[listingIndex]);
                        result = PropertyStatus.Handled;
                    }
                    else if (listValue != null)
                    {
                        PropertyInfo indexProperty = listValue.GetType().GetProperty("Item");

                        if (indexProperty != null)
                        {
                            // GetValue with an index array calls the indexer, so listingIndex 2
                            // reads element [2]. An index outside the collection makes the
                            // collection throw.
                            IDescribable describable = indexProperty.GetValue(listValue, new object[]{ listingIndex }) as IDescribable;

                            if (describable != null)
                            {
                                result = this.WriteLayoutListingProperty(writer, describable, listingProperty, columnSetting, columnProperty, item);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes a list-based term.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Content.</param>
        /// <param name="listingSetting">Title setting.</param>
        /// <param name="listingProperty">Title property.</param>
        /// <param name="listingIndex">Index into listing.</param>
        /// <param name="columnSetting">Column setting.</param>
        /// <param name="columnProperty">Column property.</param>
        /// <param name="item">Item.</param>
        private PropertyStatus WriteLayoutListTermProperty(XmlWriter writer, Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            // Same resolution as a grid cell, writing into the term element. WriteLayoutList
            // passes the first column setting here.
            PropertyStatus result = PropertyStatus.Unknown;

            if (this.WriteListingPropertyDelegate != null)
            {
                result = this.WriteListingPropertyDelegate(this, writer, content, listingSetting, listingProperty, listingIndex, columnSetting, columnProperty, item);
            }

            if (result == PropertyStatus.Unknown)
            {
                PropertyInfo propertyInfo = item.GetType().GetProperty(listingSetting.PropertyType);

                if (propertyInfo != null)
                {
                    object listValue = propertyInfo.GetValue(item, null);

                    List<string> stringList = listValue as List<string>;
                    if (stringList != null)
                    {
                        writer.WriteString(stringList[listingIndex]);
                        result = PropertyStatus.Handled;
                    }
                    else if (listValue != null)
                    {
                        PropertyInfo indexProperty = listValue.GetType().GetProperty("Item");

                        if (indexProperty != null)
                        {
                            IDescribable describable = indexProperty.GetValue(listValue, new object[] { listingIndex }) as IDescribable;

                            if (describable != null)
                            {
                                result = this.WriteLayoutListingProperty(writer, describable, listingProperty, columnSetting, columnProperty, item);
                            }
                        }
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Writes a list-based item.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="content">Content.</param>
        /// <param name="listingSetting">Title setting.</param>
        /// <param name="listingProperty">Title property.</param>
        /// <param name="listingIndex">Index into listing.</param>
        /// <param name="columnSetting">Column setting.</param>
        /// <param name="columnProperty">Column property.</param>
        /// <param name="item">Item.</param>
        private PropertyStatus WriteLayoutListItemProperty(XmlWriter writer, Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            // The para layout depends on the heading and on whether the column setting has
            // sub-settings. With a heading and no sub-settings, one para holds a bold "Heading: "
            // and the value; for editable columns the label gets its own para and the value a
            // second one. With a heading and sub-settings, the label para is closed and the value
            // is written outside any para. With no heading, a para wraps the value only when there
            // are no sub-settings.
            string heading = this.BuildHeading(content, columnSetting, columnProperty, item);

            if (!string.IsNullOrEmpty(heading) || columnSetting.Settings.Count == 0)
            {
                writer.WriteStartElement("para");
            }

            if (!string.IsNullOrEmpty(heading))
            {
                writer.WriteStartElement("emphasis");
                writer.WriteAttributeString("role", "strong");
                // The label is written with a colon and trailing space. For example, a heading of
                // "Type" gives bold text "Type: ".
                writer.WriteString(string.Format("{0}: ", heading));
                writer.WriteEndElement();

                // For an editable column, the bold heading gets a para of its own. With no
                // sub-settings, a new para holds the value and is the one closed at the
                // end.
                if (columnProperty.CanEdit)
                {
                    writer.WriteEndElement();

                    if (columnSetting.Settings.Count == 0)
                    {
                        writer.WriteStartElement("para");
                    }
                }
                else if (columnSetting.Settings.Count > 0)
                {
                    writer.WriteEndElement();
                }
            }

            PropertyStatus result = PropertyStatus.Unknown;

            if (this.WriteListingPropertyDelegate != null)
            {
                result = this.WriteListingPropertyDelegate(this, writer, content, listingSetting, listingProperty, listingIndex, columnSetting, columnProperty, item);
            }

            // The value lookup is the same as for grid cells and list terms.
            if (result == PropertyStatus.Unknown)
            {
                PropertyInfo propertyInfo = item.GetType().GetProperty(listingSetting.PropertyType);

                if (propertyInfo != null)
                {
                    object listValue = propertyInfo.GetValue(item, null);

                    List<string> stringList = listValue as List<string>;
                    if (stringList != null)
                    {
                        writer.WriteString(stringList[listingIndex]);
                        result = PropertyStatus.Handled;
                    }
                    else if (listValue != null)
                    {
                        PropertyInfo indexProperty = listValue.GetType().GetProperty("Item");

                        if (indexProperty != null)
                        {
                            IDescribable describable = indexProperty.GetValue(listValue, new object[] { listingIndex }) as IDescribable;

                            if (describable != null)
                            {
                                result = this.WriteLayoutListingProperty(writer, describable, listingProperty, columnSetting, columnProperty, item);
                            }
                        }
                    }
                }
            }

            // This closes the para still open in the no-sub-settings cases. In the sub-settings
            // cases any para was already closed above, so the element stack stays balanced.
            if (columnSetting.Settings.Count == 0)
            {
                writer.WriteEndElement();
            }

            return result;
        }
        
        /// <summary>
        /// Writes a listing-property.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="listValue">Item in list to write property from.</param>
        /// <param name="listProperty">Listing property.</param>
        /// <param name="columnSetting">Column setting.</param>
        /// <param name="columnProperty">Column property.</param>
        /// <param name="item">Parent item.</param>
        public PropertyStatus WriteLayoutListingProperty(XmlWriter writer, IDescribable listValue, LayoutProperty listProperty, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            // Writes one column of one listing element. listValue is the element and item its
            // parent, and the two form a parent-qualified annotation reference.
            PropertyStatus result = PropertyStatus.Unknown;

            // UserDefined columns take their DocBook from the parent item's user-defined comment,
            // not from the element. They report Handled even when no comment exists.
            if (columnSetting.PropertyType == "UserDefined")
            {
                // The edit section wrapper is added only for List displays. In a grid, the td
                // element carries the edit role instead.
                if (this.EnableEditing && listProperty.Display == LayoutPropertyDisplay.List)
                {
                    writer.WriteStartElement("section");
                    writer.WriteAttributeString("role", "edit");
                    writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
                }

                DocBookFragment userDefinedComment = null;

                if (columnSetting.BindToCommentTag && item.UserDefinedComments != null && item.UserDefinedComments.Contains(columnSetting.CommentTagName.ToLowerInvariant()))
                {
                    userDefinedComment = item.UserDefinedComments[columnSetting.CommentTagName.ToLowerInvariant()];
                }

                this.WriteAnnotatedDocBook(writer, listValue, item, columnSetting, columnProperty, userDefinedComment);
                result = PropertyStatus.Handled;

                if (this.EnableEditing && listProperty.Display == LayoutPropertyDisplay.List)
                {
                    writer.WriteEndElement();
                }
            }
            else
            {
                // A column property that the element's type lacks leaves the result Unknown.
                PropertyInfo propertyInfo = listValue.GetType().GetProperty(columnSetting.PropertyType);

                if (propertyInfo != null)
                {
                    object cellValue = propertyInfo.GetValue(listValue, null);
                    List<string> stringList = cellValue as List<string>;
                    DocBookFragment docBookFragment = cellValue as DocBookFragment;

                    // Editable columns always go through annotated DocBook. A value that is not a
                    // DocBookFragment arrives there as null and is replaced with an empty
                    // fragment, so only an annotation can supply its content.
                    if (columnProperty.CanEdit)
                    {
                        if (this.EnableEditing && listProperty.Display == LayoutPropertyDisplay.List)
                        {
                            writer.WriteStartElement("section");
                            writer.WriteAttributeString("role", "edit");
                            writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
                        }

                        this.WriteAnnotatedDocBook(writer, listValue, item, columnSetting, columnProperty, docBookFragment);

                        if (this.EnableEditing && listProperty.Display == LayoutPropertyDisplay.List)
                        {
                            writer.WriteEndElement();
                        }
                    }
                    else if (stringList != null)
                    {
                        string delim = string.Empty;
                        // Strings are joined with a comma and space. For example, a list holding
                        // "int" and "long" is written as "int, long", and an empty list writes
                        // nothing.
                        foreach (string st in stringList)
                        {
                            writer.WriteString(delim);
                            writer.WriteString(st);
                            delim = ", ";
                        }
                    }
                    else if (cellValue != null)
                    {
                        writer.WriteString(cellValue.ToString());
                    }

                    // Handled is returned whenever the property exists, even when its value is
                    // null and nothing was written.
                    result = PropertyStatus.Handled;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the status of a layout listing property.
        /// </summary>
        /// <param name="listingSetting">Title setting.</param>
        /// <param name="listingProperty">Title property.</param>
        /// <param name="listingIndex">Index of item in listing.</param>
        /// <param name="columnSetting">Setting of listing item.</param>
        /// <param name="columnProperty">Property of listing item.</param>
        /// <param name="item">Item.</param>
        /// <returns>Status.</returns>
        private PropertyStatus GetLayoutListingPropertyStatus(Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            // Decides whether one column of listing entry listingIndex has content. Without a
            // delegate answer, it reads the parent's listing property, indexes it through Item and
            // inspects the element.
            PropertyStatus result = PropertyStatus.Unknown;

            if (this.GetListingPropertyStatusDelegate != null)
            {
                result = this.GetListingPropertyStatusDelegate(content, listingSetting, listingProperty, listingIndex, columnSetting, columnProperty, item);
            }

            if (result == PropertyStatus.Unknown)
            {
                PropertyInfo propertyInfo = item.GetType().GetProperty(listingSetting.PropertyType);

                if (propertyInfo != null)
                {
                    object value = propertyInfo.GetValue(item, null);

                    // A List<string> listing is also indexed here through its Item indexer, but
                    // its strings are not IDescribable, so the result stays Unknown. Since Unknown
                    // is not Missing, the grid writes every such row.
                    if (value != null)
                    {
                        PropertyInfo indexProperty = value.GetType().GetProperty("Item");

                        if (indexProperty != null)
                        {
                            IDescribable describable = indexProperty.GetValue(value, new object[] { listingIndex }) as IDescribable;

                            if (describable != null)
                            {
                                // An excluded entry counts as Missing for every column, so its
                                // grid row is skipped unless a delegate says otherwise.
                                if (describable.Exclude)
                                {
                                    result = PropertyStatus.Missing;
                                }
                                else if (this.AnnotationExists(describable, item, columnSetting, columnProperty))
                                {
                                    result = PropertyStatus.Handled;
                                }
                                else if (columnProperty.PropertyType == "UserDefined")
                                {
                                    result = PropertyStatus.Missing;
                                }
                                else
                                {
                                    // Same emptiness rule as GetLayoutPropertyStatus. A column
                                    // property the element lacks leaves the result Unknown.
                                    PropertyInfo propertyInfo2 = describable.GetType().GetProperty(columnSetting.PropertyType);

                                    if (propertyInfo2 != null)
                                    {
                                        object value2 = propertyInfo2.GetValue(describable, null);
                                        DocBookFragment description = value2 as DocBookFragment;

                                        if (description != null)
                                        {
                                            if (description.Nodes.Count == 0)
                                            {
                                                result = PropertyStatus.Missing;
                                            }
                                            else
                                            {
                                                result = PropertyStatus.Handled;
                                            }
                                        }
                                        else if ((value2 == null) || (value2.ToString().Length == 0))
                                        {
                                            result = PropertyStatus.Missing;
                                        }
                                        else
                                        {
                                            result = PropertyStatus.Handled;
                                        }
                                    }
                                }
                            }                            
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the length of a layout listing.
        /// </summary>
        /// <param name="setting">Setting.</param>
        /// <param name="property">Property.</param>
        /// <param name="item">Item.</param>
        /// <returns>Length.</returns>
        private int GetLayoutListingLength(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            // -1 is the delegate's "not handled" value. 0 and larger values are taken as the
            // length.
            int result = -1;

            if (this.GetListingLengthDelegate != null)
            {
                result = this.GetListingLengthDelegate(content, setting, property, item);
            }

            if (result == -1)
            {
                PropertyInfo propertyInfo = item.GetType().GetProperty(setting.PropertyType);
                object value = propertyInfo.GetValue(item, null);
                // A value with a Count property gives that count, which has to be an int for the
                // cast. A value without Count counts as a single entry. Example: a List<T> of
                // three gives 3, and a single object gives 1.
                PropertyInfo countProperty = value.GetType().GetProperty("Count");

                if (countProperty == null)
                {
                    result = 1;
                }
                else
                {
                    object countResult = countProperty.GetValue(value, null);
                    result = (int)countResult;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes annotated text.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="obj">Object.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <param name="defaultContent">Default content.</param>
        private void WriteAnnotatedText(XmlWriter writer, object obj, LayoutSetting setting, LayoutProperty property, string defaultContent)
        {
            // Looks up the annotation for the object and setting, and creates one holding the
            // default text when none exists. An existing annotation first applies any pending
            // change, then takes the new default text unless the user has edited it. DefaultText
            // is refreshed every time, and the written text is the user's text when edited,
            // otherwise the default.
            string result = null;
            string annotationName = this.MapPropertyToAnnotation(setting);
            IDescribable describable = obj as IDescribable;

            if (describable != null && annotationName != "None" && property.CanEdit)
            {
                // The item type comes straight from the source here, so this path needs a source
                // passed to the constructor.
                string itemType = this.mSource.GetTypeOfItem(describable);
                Annotation reference = new Annotation(itemType, this.GetItemName(describable), annotationName);
                Source itemSource = this.FindItemSource(describable, itemType, this.mSource);
                Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

                if (annotation == null)
                {
                    annotation = reference;
                    annotation.Text = defaultContent;
                    this.mProject.AnnotationManager.AddAnnotation(annotation, itemSource);
                }
                else
                {
                    if (annotation.PendingChange != null)
                    {
                        annotation.PendingChange.Apply(annotation, this.mProject.ImageCache);
                    }

                    if (!annotation.HasUserEdits)
                    {
                        annotation.Text = defaultContent;
                    }
                }

                // Update default text
                annotation.DefaultText = defaultContent;

                result = annotation.HasUserEdits ? annotation.Text : annotation.DefaultText;

                if (this.mEnableEditing)
                {
                    writer.WriteAttributeString("a:type", annotation.HasUserEdits ? "annotated" : "default");
                    this.WriteBoundAnnotation(writer, annotation);
                }
            }
            else if (this.mEnableEditing)
            {
                // A value that is not annotated is still tagged as default in editing output, but
                // it gets no bound id.
                writer.WriteAttributeString("a:type", "default");
            }

            writer.WriteString(result);
        }

        /// <summary>
        ///  Writes annotated text.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="item">Item.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <param name="defaultContent">Default content.</param>
        private void WriteAnnotatedText(XmlWriter writer, IDescribable item, LayoutSetting setting, LayoutProperty property, string defaultContent)
        {
            string result = null;
            string annotationName = this.MapPropertyToAnnotation(setting);

            // Unlike the object overload, a value that cannot be annotated is written in its own
            // para holding the default text.
            if (annotationName != "None" && property.CanEdit)
            {
                // GetTypeOfItem is used here, so a Source item takes the current topic's item
                // type.
                string itemType = this.GetTypeOfItem(item);
                Annotation reference = new Annotation(itemType, this.GetItemName(item), annotationName);
                Source itemSource = this.FindItemSource(item, itemType, this.mSource);
                Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

                if (annotation == null)
                {
                    annotation = reference;
                    annotation.Text = defaultContent;
                    this.mProject.AnnotationManager.AddAnnotation(annotation, itemSource);
                }
                else
                {
                    if (annotation.PendingChange != null)
                    {
                        annotation.PendingChange.Apply(annotation, this.mProject.ImageCache);
                    }

                    if (!annotation.HasUserEdits)
                    {
                        annotation.Text = defaultContent;
                    }
                }

                // Update default text
                annotation.DefaultText = defaultContent;

                result = annotation.HasUserEdits ? annotation.Text : annotation.DefaultText;

                // Editing output marks the value as annotated or default and binds it to a numeric
                // id in BoundAnnotations.
                if (this.mEnableEditing)
                {
                    writer.WriteAttributeString("a:type", annotation.HasUserEdits ? "annotated" : "default");
                    this.WriteBoundAnnotation(writer, annotation);
                }

                writer.WriteString(result);
            }
            else
            {
                // Create non-editable text
                writer.WriteStartElement("para");
                writer.WriteString(defaultContent);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes an annotated title.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="item">Item.</param>
        public void WriteAnnotatedTitle(XmlWriter writer, IDescribable item)
        {
            // Titles are always annotatable under the fixed name Title, whatever the settings or
            // CanEdit flags say.
            string itemType = this.GetTypeOfItem(item);
            Annotation reference = new Annotation(itemType, this.GetItemName(item), "Title");
            Source itemSource = this.FindItemSource(item, itemType, this.mSource);
            Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

            if (annotation == null)
            {
                annotation = reference;
                annotation.Text = item.Title;
                this.mProject.AnnotationManager.AddAnnotation(annotation, itemSource);
            }
            else
            {
                if (annotation.PendingChange != null)
                {
                    annotation.PendingChange.Apply(annotation, this.mProject.ImageCache);
                }

                if (!annotation.HasUserEdits)
                {
                    annotation.Text = item.Title;
                }
            }

            // Update default text
            annotation.DefaultText = item.Title;

            string result = annotation.HasUserEdits ? annotation.Text : annotation.DefaultText;
            // a:type is written even when editing is off. The bound id is added only when editing
            // is on.
            writer.WriteAttributeString("a:type", annotation.HasUserEdits ? "annotated" : "default");
            this.WriteBoundAnnotation(writer, annotation);
            writer.WriteString(result);
        }

        /// <summary>
        /// Maps property to annotation type.
        /// </summary>
        /// <param name="setting">Layout setting.</param>
        /// <returns>Annotation type.</returns>
        private string MapPropertyToAnnotation(LayoutSetting setting)
        {
            // UserDefined settings use their UserDefined name as the annotation name. A resulting
            // name of "None" turns annotation off in every caller.
            if (setting.PropertyType == "UserDefined")
            {
                return setting.UserDefined;
            }
            else
            {
                return setting.PropertyType;
            }
        }

        /// <summary>
        /// Determines whether there's an annotation for the specified object.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <returns>True an annotation exists.</returns>
        public bool HasAnnotation(object obj, LayoutSetting setting, LayoutProperty property)
        {
            // Returns true as soon as an annotation record exists, even one with empty content,
            // and unlike AnnotationExists it ignores CanEdit. GenerateTopic uses it to keep
            // subtopic sections that OmitMissing would otherwise drop.
            string annotationName = this.MapPropertyToAnnotation(setting);

            if (annotationName != "None")
            {
                string itemType = this.GetTypeOfItem(obj);
                Annotation reference = new Annotation(itemType, this.GetItemName(obj), annotationName);
                Source itemSource = this.FindItemSource(obj as IDescribable, itemType, this.mSource);
                Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);
                
                if (annotation != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes annotated Docbook.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="obj">Object.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <param name="defaultContent">Default content.</param>
        public void WriteAnnotatedDocBook(XmlWriter writer, object obj, LayoutSetting setting, LayoutProperty property, DocBookFragment defaultContent)
        {
            string annotationName = this.MapPropertyToAnnotation(setting);

            // This forwards the setting's annotation name and the property's edit flag to the
            // general overload.
            this.WriteAnnotatedDocBook(writer, obj, property.CanEdit, annotationName, defaultContent);
        }

        /// <summary>
        /// Writes annotated Docbook.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="obj">Object.</param>
        /// <param name="canEdit">Flag that specifies whether the property can be edited.</param>
        /// <param name="annotationType">Type of annotation.</param>
        /// <param name="defaultContent">Default content.</param>
        public void WriteAnnotatedDocBook(XmlWriter writer, object obj, bool canEdit, string annotationType, DocBookFragment defaultContent)
        {
            // A null default becomes the empty fragment, so the result always has a Nodes
            // collection for the test below.
            if (defaultContent == null)
            {
                defaultContent = DocBookFragment.Empty;
            }

            DocBookFragment result = defaultContent;

            // Same lookup-or-create flow as WriteAnnotatedText, but the DocBook is stored in Xml
            // and DefaultXml.
            if (annotationType != "None" && canEdit == true)
            {
                string itemType = this.GetTypeOfItem(obj);
                Annotation reference = new Annotation(itemType, this.GetItemName(obj), annotationType);
                Source itemSource = this.FindItemSource(obj as IDescribable, itemType, this.mSource);
                Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

                if (annotation == null)
                {
                    annotation = reference;
                    annotation.Xml = defaultContent;
                    this.mProject.AnnotationManager.AddAnnotation(annotation, itemSource);
                }
                else
                {
                    if (annotation.PendingChange != null)
                    {
                        annotation.PendingChange.Apply(annotation, this.mProject.ImageCache);
                    }

                    if (!annotation.HasUserEdits)
                    {
                        annotation.Xml = defaultContent;
                    }
                }

                // Update default Xml
                annotation.DefaultXml = defaultContent;

                result = annotation.HasUserEdits ? annotation.Xml : annotation.DefaultXml;
                
                if (this.mEnableEditing)
                {
                    writer.WriteAttributeString("a:type", annotation.HasUserEdits ? "annotated" : "default");
                    this.WriteBoundAnnotation(writer, annotation);
                }
            }
            else if (this.mEnableEditing)
            {
                writer.WriteAttributeString("a:type", "default");
            }

            // Outside editing, an empty Description is shown as errortext when the project marks
            // missing descriptions. The text comes from the ErrorMissingDescription entry, which
            // the text map must then contain.
            if (!this.mEnableEditing && annotationType == "Description" && result.Nodes.Count == 0 && this.mProject.MarkMissingDescriptions)
            {
                writer.WriteElementString("errortext", this.mTextMap["ErrorMissingDescription"]);
            }
            else
            {
                this.WriteDocBook(writer, result);
            }
        }

        /// <summary>
        /// Writes annotated Docbook.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="item">Item.</param>
        /// <param name="parent">Parent item.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <param name="defaultContent">Default content.</param>
        public void WriteAnnotatedDocBook(XmlWriter writer, IDescribable item, IDescribable parent, LayoutSetting setting, LayoutProperty property, DocBookFragment defaultContent)
        {
            // The generator's own source serves as the fallback source.
            this.WriteAnnotatedDocBook(writer, item, parent, setting, property, defaultContent, this.mSource);
        }

        /// <summary>
        /// Writes annotated Docbook.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="item">Item.</param>
        /// <param name="parent">Parent item.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Layout property.</param>
        /// <param name="defaultContent">Default content.</param>
        /// <param name="source">Source.</param>
        public void WriteAnnotatedDocBook(XmlWriter writer, IDescribable item, IDescribable parent, LayoutSetting setting, LayoutProperty property, DocBookFragment defaultContent, Source source)
        {
            if (defaultContent == null)
            {
                defaultContent = DocBookFragment.Empty;
            }

            DocBookFragment result = defaultContent;
            string annotationName = this.MapPropertyToAnnotation(setting);

            if (annotationName != "None" && property.CanEdit)
            {
                string parentType = this.GetTypeOfItem(parent);
                string itemType = this.GetTypeOfItem(item);
                Annotation reference;

                // An item without a parent, or of the same type as its parent, uses a plain
                // reference. Otherwise the reference also carries the parent's type and name, so
                // equally named elements under different parents get separate annotations.
                if (parentType == null || parentType == itemType)
                {
                    reference = new Annotation(itemType, this.GetItemName(item), annotationName);
                }
                else
                {
                    reference = new Annotation(itemType, this.GetItemName(item), parentType, this.GetItemName(parent), annotationName);
                }

                // The source passed in is used only as the fallback when the item cache records no
                // global source for the item.
                Source itemSource = this.FindItemSource(item, itemType, source);
                Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

                if (annotation == null)
                {
                    annotation = reference;
                    annotation.Xml = defaultContent;
                    this.mProject.AnnotationManager.AddAnnotation(annotation, itemSource);
                }
                else
                {
                    if (annotation.PendingChange != null)
                    {
                        annotation.PendingChange.Apply(annotation, this.mProject.ImageCache);
                    }

                    if (!annotation.HasUserEdits)
                    {
                        annotation.Xml = defaultContent;
                    }
                }

                // Update default Xml
                annotation.DefaultXml = defaultContent;

                result = annotation.HasUserEdits ? annotation.Xml : annotation.DefaultXml;

                if (this.mEnableEditing)
                {
                    writer.WriteAttributeString("a:type", annotation.HasUserEdits ? "annotated" : "default");
                    this.WriteBoundAnnotation(writer, annotation);
                }
            }
            else if (this.mEnableEditing)
            {
                writer.WriteAttributeString("a:type", "default");
            }

            if (!this.mEnableEditing && annotationName == "Description" && result.Nodes.Count == 0 && this.mProject.MarkMissingDescriptions)
            {
                writer.WriteElementString("errortext", this.mTextMap["ErrorMissingDescription"]);
            }
            else
            {
                this.WriteDocBook(writer, result);
            }
        }

        /// <summary>
        /// Gets the name of an item.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>Name.</returns>
        private string GetItemName(object obj)
        {
            // While a topic has an explicit item type, Source items are named by an empty string.
            // The project and any object that is not IDescribable are also named by an empty
            // string, and other items use their Name.
            IDescribable describable = obj as IDescribable;

            if (describable is Source && this.mItemType != null)
            {
                return string.Empty;
            }

            if (describable != null && !(describable is Project))
            {
                return describable.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes a bound annotation attribute.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <param name="annotation">Annotation.</param>
        private void WriteBoundAnnotation(XmlWriter writer, Annotation annotation)
        {
            if (this.mEnableEditing)
            {
                // The id is the number of annotations bound so far: 0 for the first, 1 for the
                // next, and so on. Add throws ArgumentException if that key is already present.
                int id = this.mBoundAnnotations.Count;
                writer.WriteAttributeString("xml:id", id.ToString());
                this.mBoundAnnotations.Add(id, annotation);
            }
        }

        /// <summary>
        /// Determines if an annotation exists for the specified item and property.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Title property.</param>
        /// <returns>True if the annotation exists.</returns>
        private bool AnnotationExists(IDescribable item, LayoutSetting setting, LayoutProperty property)
        {
            // Only editable properties can be satisfied by an annotation, and the annotation must
            // have content, not just exist.
            if (property.CanEdit)
            {
                string annotationName = this.MapPropertyToAnnotation(setting);

                if (item != null && annotationName != "None")
                {
                    string itemType = this.GetTypeOfItem(item);
                    Annotation reference = new Annotation(itemType, this.GetItemName(item), annotationName);
                    Source itemSource = this.FindItemSource(item, itemType, this.mSource);
                    Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

                    if (annotation != null)
                    {
                        // && binds tighter than ||, so content means XML with at least one node,
                        // or any non-empty Text.
                        if (annotation.IsXml && annotation.Xml.Nodes.Count > 0 || !string.IsNullOrEmpty(annotation.Text))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if an annotation exists for the specified item and property.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="parent">Parent item.</param>
        /// <param name="setting">Layout setting.</param>
        /// <param name="property">Title property.</param>
        /// <returns>True if the annotation exists.</returns>
        private bool AnnotationExists(IDescribable item, IDescribable parent, LayoutSetting setting, LayoutProperty property)
        {
            if (property.CanEdit)
            {
                string annotationName = this.MapPropertyToAnnotation(setting);

                if (item != null && annotationName != "None")
                {
                    // This overload always builds the parent-qualified reference, including when
                    // parent and item have the same type.
                    string parentType = this.GetTypeOfItem(parent);
                    string itemType = this.GetTypeOfItem(item);                    
                    Annotation reference = new Annotation(itemType, this.GetItemName(item), parentType, this.GetItemName(parent), annotationName);
                    Source itemSource = this.FindItemSource(item, itemType, this.mSource);
                    Annotation annotation = this.mProject.AnnotationManager.GetAnnotationByReference(reference, itemSource);

                    if (annotation != null)
                    {
                        if (annotation.IsXml && annotation.Xml.Nodes.Count > 0 || !string.IsNullOrEmpty(annotation.Text))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the original source of an item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="itemType">Item type.</param>
        /// <param name="source">Default source.</param>
        /// <returns>Source. If the global sourceis found then it is used, otherwise the default source is used.</returns>
        private Source FindItemSource(IDescribable item, string itemType, Source source)
        {
            // With no default source the result is null. Otherwise the item cache for the item
            // type is searched by the item's global name, and a global source recorded there
            // replaces the default.
            if (source != null)
            {
                if (item != null)
                {
                    ItemCacheMap itemMap = this.mProject.ItemCache.GetItemMap(itemType, source);

                    if (itemMap != null && itemMap.ContainsKey(item.GlobalName))
                    {
                        Source globalSource = itemMap[item.GlobalName].GlobalSource;

                        if (globalSource != null)
                        {
                            return globalSource;
                        }
                    }
                }

                return source;
            }

            return null;
        }

        /// <summary>
        /// Gets the type of the an object.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>Type.</returns>
        private string GetTypeOfItem(object obj)
        {
            // Checks run in a fixed order. Null gives null, and a Source during a typed topic
            // gives that topic's item type. When a source is set, any IDescribable is typed by
            // that source. The fixed names for cover page, project, header/footer and Source apply
            // only without a source or for objects that are not IDescribable, and anything else
            // throws.
            IDescribable item = obj as IDescribable;

            if (obj == null)
            {
                return null;
            }

            if (item is Source && this.mItemType != null)
            {
                return this.mItemType;
            }

            if (this.mSource != null && item != null)
            {
                return this.mSource.GetTypeOfItem(item);
            }

            if (obj is CoverPage)
            {
                return "CoverPage";
            }

            if (obj is Project)
            {
                return "DocumentOverview";
            }

            if (obj is HeaderFooter)
            {
                return "HeaderFooter";
            }

            if (obj is Source)
            {
                return "Sources";
            }

            throw new InvalidOperationException("Unknown item type.");
        }

        #endregion 
    }
}
