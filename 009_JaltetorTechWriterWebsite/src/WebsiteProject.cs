/*
 * Stores the settings of a website documentation project and converts them into layout settings.
 * The project keeps a list of sources and many boolean switches, one per detail that can be shown
 * for the website, its pages, images, style sheets, scripts and embedded media. Reading and
 * writing go through XmlSerializer. Serialize and Open build the same attribute overrides from the
 * registered source types, so every source kind is written and read back under its own element
 * name inside "Sources". Upgrade rewrites annotation XML in place, and UpgradeSettings maps the
 * switches onto a new WebsiteReferenceSettings without changing the project. Close cancels every
 * source and then closes the image cache.
 */
namespace Jaltetor.TechWriter.Website
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using Jaltetor.TechWriter.Common;
    
    /// <summary>
    /// A project type marked [Serializable] that also exposes its switches through
    /// IWebsiteReferenceSettings. XmlSerializer writes each public read/write property below, so
    /// renaming one changes the element name in saved files.
    /// </summary>
    [Serializable()]
    public class WebsiteProject : Project, IWebsiteReferenceSettings 
    {
        // Private Fields

        // Serialized Fields
        
        private List<Source> mSources;

        // Include Website Properties
        private bool mIncludeWebsiteDomain;
        /// <summary>
        /// Website-level switches. Unlike most of the switches, GroupCommonItems is not set in the
        /// constructor, so it starts false.
        /// </summary>
        private bool mIncludeWebsiteHomePage;
        private bool mIncludeWebsiteComments;
        private bool mIncludeWebsiteRemarks;
        private bool mGroupCommonItems;
        private int mCommonItemThreshold;

        /// <summary>
        /// Page-level switches. All of them start true except mIncludePageReferences, which the
        /// constructor leaves false.
        /// </summary>
        private bool mIncludePageComments;
        private bool mIncludePageTitle;
        private bool mIncludePageScreenshot;
        private bool mIncludePageLastModified;
        private bool mIncludePageAuthor;
        private bool mIncludePageKeywords;
        private bool mIncludePageMetaTags;
        private bool mIncludePageFileLength;
        private bool mIncludePageRemarks;
        private bool mIncludePageReferences;
        private bool mIncludePageImages;
        private bool mIncludePageStyleSheets;
        private bool mIncludePageScripts;
        private bool mIncludePageMedia;
        private bool mIncludePageInternalLinks;
        private bool mIncludePageExternalLinks;

        // Include Image Properties
        private bool mIncludeImageLastModified;
        /// <summary>
        /// Image switches. All start true except mIncludeImageReferences.
        /// </summary>
        private bool mIncludeImageComments;
        private bool mIncludeImageThumbnail;
        private bool mIncludeImageRemarks;
        private bool mIncludeImageFileLength;
        private bool mIncludeImageType;
        private bool mIncludeImageReferences;

        /// <summary>
        /// Style sheet and media switches. The two References flags start false; every other flag
        /// in this group starts true.
        /// </summary>
        private bool mIncludeStyleSheetComments;
        private bool mIncludeStyleSheetRemarks;
        private bool mIncludeStyleSheetLastModified;
        private bool mIncludeStyleSheetFileLength;
        private bool mIncludeStyleSheetReferences;
        private bool mIncludeMediaType;
        private bool mIncludeMediaRemarks;
        private bool mIncludeMediaLastModified;
        private bool mIncludeMediaComments;
        private bool mIncludeMediaFileLength;
        private bool mIncludeMediaReferences;

        // Include Script Properties
        private bool mIncludeScriptComments;
        /// <summary>
        /// Script switches. All start true except mIncludeScriptReferences.
        /// </summary>
        private bool mIncludeScriptRemarks;
        private bool mIncludeScriptLastModified;
        private bool mIncludeScriptFileLength;
        private bool mIncludeScriptLanguage;
        private bool mIncludeScriptReferences;

        /// <summary>
        /// Merge switches, none of which the constructor sets, so all start false.
        /// </summary>
        private bool mMergePageTopics;
        private bool mMergeImageTopics;
        private bool mMergeStyleSheetTopics;
        private bool mMergeMediaTopics;
        private bool mMergeScriptTopics;

        // Constructors (1) 

        public WebsiteProject()
            : base()
        {
            // Creates an empty source list so that Sources is not null for a new project; Title
            // reads Sources.Count without a null check. Every Include flag is switched on here
            // except the References flags, GroupCommonItems and the merge flags.
            this.mSources = new List<Source>();
            this.mIncludeScriptComments = true;
            this.mIncludeWebsiteHomePage = true;
            this.mIncludeWebsiteDomain = true;
            this.mIncludeWebsiteComments = true;
            this.mIncludePageComments = true;
            this.mIncludePageScreenshot = true;
            this.mIncludePageLastModified = true;
            this.mIncludePageTitle = true;
            this.mIncludePageImages = true;
            this.mIncludePageScripts = true;
            this.mIncludePageStyleSheets = true;
            this.mIncludePageMedia = true;
            this.mIncludePageInternalLinks = true;
            this.mIncludePageExternalLinks = true;
            this.mIncludeMediaComments = true;
            this.mIncludePageAuthor = true;
            this.mIncludePageKeywords = true;
            this.mIncludePageMetaTags = true;
            this.mIncludeMediaType = true;
            this.mIncludeMediaRemarks = true;
            this.mIncludeMediaLastModified = true;
            this.mIncludeMediaFileLength = true;
            this.mIncludeImageComments = true;
            this.mIncludeImageThumbnail = true;
            this.mIncludeImageRemarks = true;
            this.mIncludeImageLastModified = true;
            this.mIncludeStyleSheetComments = true;
            this.mIncludeStyleSheetRemarks = true;
            this.mIncludeStyleSheetFileLength = true;
            this.mIncludeStyleSheetLastModified = true;
            this.mIncludePageFileLength = true;
            this.mIncludeImageFileLength = true;
            this.mIncludeWebsiteRemarks = true;
            this.mIncludePageRemarks = true;
            this.mIncludeScriptRemarks = true;
            this.mIncludeScriptLastModified = true;
            this.mIncludeScriptFileLength = true;
            this.mIncludeScriptLanguage = true;
            this.mIncludeImageType = true;

            // The default for CommonItemThreshold. The setter below accepts any int without range
            // checks.
            this.mCommonItemThreshold = 90;
        }

        // Public Properties
        
        #region Website Properties

        public bool GroupCommonItems
        {
            get { return this.mGroupCommonItems; }
            set { this.mGroupCommonItems = value; }
        }

        /// <summary>
        /// A plain stored value with no validation; a newly constructed project holds 90.
        /// </summary>
        public int CommonItemThreshold
        {
            get { return this.mCommonItemThreshold; }
            set { this.mCommonItemThreshold = value; }
        }
        
        public bool IncludeWebsiteDomain
        {
            get { return this.mIncludeWebsiteDomain; }
            set { this.mIncludeWebsiteDomain = value; }
        }
        
        public bool IncludeWebsiteHomePage
        {
            get { return this.mIncludeWebsiteHomePage; }
            set { this.mIncludeWebsiteHomePage = value; }
        }
        public bool IncludeWebsiteRemarks
        {
            get { return this.mIncludeWebsiteRemarks; }
            set { this.mIncludeWebsiteRemarks = value; }
        }
        
        #endregion Website Properties

        #region Include Page Properties

        public bool IncludePageRemarks
        {
            get { return this.mIncludePageRemarks; }
            set { this.mIncludePageRemarks = value; }
        }

        public bool IncludePageTitle
        {
            get { return this.mIncludePageTitle; }
            set { this.mIncludePageTitle = value; }
        }

        public bool IncludePageScreenshot
        {
            get { return this.mIncludePageScreenshot; }
            set { this.mIncludePageScreenshot = value; }
        }

        public bool IncludePageLastModified
        {
            get { return this.mIncludePageLastModified; }
            set { this.mIncludePageLastModified = value; }
        }

        public bool IncludePageComments
        {
            get { return this.mIncludePageComments; }
            set { this.mIncludePageComments = value; }
        }

        public bool IncludePageAuthor
        {
            get { return this.mIncludePageAuthor; }
            set { this.mIncludePageAuthor = value; }
        }
        public bool IncludePageKeywords
        {
            get { return this.mIncludePageKeywords; }
            set { this.mIncludePageKeywords = value; }
        }

        public bool IncludePageMetaTags
        {
            get { return this.mIncludePageMetaTags; }
            set { this.mIncludePageMetaTags = value; }
        }
              
        public bool IncludePageImages
        {
            get { return this.mIncludePageImages; }
            set { this.mIncludePageImages = value; }
        }

        public bool IncludePageStyleSheets
        {
            get { return this.mIncludePageStyleSheets; }
            set { this.mIncludePageStyleSheets = value; }
        }

        public bool IncludePageScripts
        {
            get { return this.mIncludePageScripts; }
            set { this.mIncludePageScripts = value; }
        }

        public bool IncludePageMedia
        {
            get { return this.mIncludePageMedia; }
            set { this.mIncludePageMedia = value; }
        }

        public bool IncludePageInternalLinks
        {
            get { return this.mIncludePageInternalLinks; }
            set { this.mIncludePageInternalLinks = value; }
        }

        public bool IncludePageExternalLinks
        {
            get { return this.mIncludePageExternalLinks; }
            set { this.mIncludePageExternalLinks = value; }
        }

        public bool IncludeImageComments
        {
            get { return this.mIncludeImageComments; }
            set { this.mIncludeImageComments = value; }
        }

        public bool IncludePageReferences
        {
            get { return this.mIncludePageReferences; }
            set { this.mIncludePageReferences = value; }
        }

        public bool IncludeImageType
        {
            get { return this.mIncludeImageType; }
            set { this.mIncludeImageType = value; }
        }

        public bool IncludeImageReferences
        {
            get { return this.mIncludeImageReferences; }
            set { this.mIncludeImageReferences = value; }
        }

        #endregion Include Page Properties

        #region Include Image Properties

        public bool IncludeImageThumbnail
        {
            get { return this.mIncludeImageThumbnail; }
            set { this.mIncludeImageThumbnail = value; }
        }
 
        public bool IncludeImageRemarks
        {
            get { return this.mIncludeImageRemarks; }
            set { this.mIncludeImageRemarks = value; }
        }

        public bool IncludeImageLastModified
        {
            get { return this.mIncludeImageLastModified; }
            set { this.mIncludeImageLastModified = value; }
        }

        #endregion Include Image Properties

        #region Include StyleSheet Properties

        public bool IncludeStyleSheetComments
        {
            get { return this.mIncludeStyleSheetComments; }
            set { this.mIncludeStyleSheetComments = value; }
        }

        public bool IncludeStyleSheetRemarks
        {
            get { return this.mIncludeStyleSheetRemarks; }
            set { this.mIncludeStyleSheetRemarks = value; }
        }

        public bool IncludeStyleSheetLastModified
        {
            get { return this.mIncludeStyleSheetLastModified; }
            set { this.mIncludeStyleSheetLastModified = value; }
        }

        public bool IncludeStyleSheetReferences
        {
            get { return this.mIncludeStyleSheetReferences; }
            set { this.mIncludeStyleSheetReferences = value; }
        }

        public bool IncludeStyleSheetFileLength
        {
            get { return this.mIncludeStyleSheetFileLength; }
            set { this.mIncludeStyleSheetFileLength = value; }
        }

        #endregion Include StyleSheet Properties

        #region Include Image Properties

        public bool IncludeImageFileLength
        {
            get { return this.mIncludeImageFileLength; }
            set { this.mIncludeImageFileLength = value; }
        }

        #endregion Include Image Properties

        #region Include Page Properties

        public bool IncludePageFileLength
        {
            get { return this.mIncludePageFileLength; }
            set { this.mIncludePageFileLength = value; }
        }

        #endregion Include Page Properties

        #region Include Script Properties

        public bool IncludeScriptComments
        {
            get { return this.mIncludeScriptComments; }
            set { this.mIncludeScriptComments = value; }
        }

        public bool IncludeScriptReferences
        {
            get { return this.mIncludeScriptReferences; }
            set { this.mIncludeScriptReferences = value; }
        }

        public bool IncludeScriptRemarks
        {
            get { return this.mIncludeScriptRemarks; }
            set { this.mIncludeScriptRemarks = value; }
        }

        public bool IncludeScriptLastModified
        {
            get { return this.mIncludeScriptLastModified; }
            set { this.mIncludeScriptLastModified = value; }
        }

        public bool IncludeScriptFileLength
        {
            get { return this.mIncludeScriptFileLength; }
            set { this.mIncludeScriptFileLength = value; }
        }

        public bool IncludeScriptLanguage
        {
            get { return this.mIncludeScriptLanguage; }
            set { this.mIncludeScriptLanguage = value; }
        }

        #endregion Include Script Properties

        #region Merge Topic Properties
        public bool MergePageTopics
        {
            get { return this.mMergePageTopics; }
            set { this.mMergePageTopics = value; }
        }

        public bool MergeImageTopics
        {
            get { return this.mMergeImageTopics; }
            set { this.mMergeImageTopics = value; }
        }

        public bool MergeStyleSheetTopics
        {
            get { return this.mMergeStyleSheetTopics; }
            set { this.mMergeStyleSheetTopics = value; }
        }

        public bool MergeMediaTopics
        {
            get { return this.mMergeMediaTopics; }
            set { this.mMergeMediaTopics = value; }
        }

        public bool MergeScriptTopics
        {
            get { return this.mMergeScriptTopics; }
            set { this.mMergeScriptTopics = value; }
        }

        #endregion Merge Topic Properties
        
        public bool IncludeWebsiteComments
        {
            get { return this.mIncludeWebsiteComments; }
            set { this.mIncludeWebsiteComments = value; }
        }

        /// <summary>
        /// Left out of the XML because it is computed. One source gives that source's name plus a
        /// suffix; for example, a single source named "Shop" yields "Shop Website Reference". With
        /// zero or several sources the project Name is used instead. The result is null when Name
        /// is null, which happens when Path is unset.
        /// </summary>
        [XmlIgnore()]
        public override string Title
        {
            get
            {
                if (this.Sources.Count == 1)
                {
                    return this.Sources[0].Name + " Website Reference";
                }
                else if (this.Name != null)
                {
                    return this.Name + " Website Reference";
                }
                return null;
            }
            // The setter ignores any value, so the title always follows the sources and Path.
            set { }
        }

        [XmlIgnore()]
        public override DocBookFragment Description
        {
            // Returns a new fragment on every read with fixed text, and it is excluded from
            // serialization. Assignments through the empty setter are discarded.
            get { return new DocBookFragment("This document contains website descriptions for the following sites."); }
            set { }
        }

        public bool IncludeMediaComments
        {
            get { return this.mIncludeMediaComments; }
            set { this.mIncludeMediaComments = value; }
        }
        public bool IncludeMediaType
        {
            get { return this.mIncludeMediaType; }
            set { this.mIncludeMediaType = value; }
        }

        public bool IncludeMediaRemarks
        {
            get { return this.mIncludeMediaRemarks; }
            set { this.mIncludeMediaRemarks = value; }
        }

        public bool IncludeMediaReferences
        {
            get { return this.mIncludeMediaReferences; }
            set { this.mIncludeMediaReferences = value; }
        }

        public bool IncludeMediaLastModified
        {
            get { return this.mIncludeMediaLastModified; }
            set { this.mIncludeMediaLastModified = value; }
        }

        public bool IncludeMediaFileLength
        {
            get { return this.mIncludeMediaFileLength; }
            set { this.mIncludeMediaFileLength = value; }
        }

        /// <summary>
        /// Computed from Path, so it is neither serialized nor shown in a property grid. For
        /// example, a Path ending in "Shop.wsp" gives "Shop". When Path is null the result is null,
        /// and both ToString and the multi-source case of Title then return null.
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public override string Name
        {
            get 
            {
                if (this.Path == null)
                {
                    return null;
                }
                return System.IO.Path.GetFileNameWithoutExtension(this.Path);
            }
        }
        
        /// <summary>
        /// Maps elements named WebsiteSource to GenericSource. Serialize and Open also pass
        /// overrides for the Sources member of Project that add one element name for each
        /// registered source type.
        /// </summary>
        [XmlArrayItem(ElementName = "WebsiteSource", Type = typeof(GenericSource))]
        [Browsable(false)]
        public override List<Source> Sources
        {
            get { return this.mSources; }
            set { this.mSources = value; }
        }

        // Overrides

        public override string ToString()
        {    
            // Gives "Project 'Shop'" for the example above, and null when the project has no Path
            // yet.
            if (Name != null)
            {
                return "Project '" + this.Name + "'";
            }
            return null;
        }
        
        public override IOptionsControl[] GetOptionsControls()
        {
            // Lets WebsiteReferenceContent add controls for the current sources to a list, then
            // returns them as an array. The array is empty if nothing was added.
            List<IOptionsControl> controlsList = new List<IOptionsControl>();
            WebsiteReferenceContent.GetOptionsControls(Sources, controlsList);
            return controlsList.ToArray();
        }

        /// <summary>
        /// Replace attributes in the docbook namespace of annotation xml
        /// with attributes without a namespace.
        /// </summary>
        public override void Upgrade()
        {
            // The foreach casts each entry in Sources to WebsiteSource, so a source of any other
            // type raises an InvalidCastException here.
            foreach (WebsiteSource ws in Sources)
            {
                foreach (Annotation an in ws.Annotations)
                {
                    if (an.Xml != null)
                    {
                        foreach (XmlNode node in an.Xml.Nodes)
                        {
                            // "//@*" is an absolute path, so it selects every attribute in the
                            // whole owner document, not just those under node. Attributes that
                            // were already rewritten while handling an earlier node no longer
                            // carry the DocBook namespace and are skipped.
                            XmlNodeList xnl = node.SelectNodes("//@*");
                            // The matches are copied to a list first, so removing and appending
                            // attributes during the loop does not disturb the enumeration.
                            foreach (XmlNode attr in xnl.Cast<XmlNode>().ToList())
                            {
                                if (attr.NamespaceURI == "http://docbook.org/ns/docbook")
                                {
                                    // Replace the docbook attribute with one without a namespace.
                                    XmlAttribute newAttr = node.OwnerDocument.CreateAttribute(attr.LocalName);
                                    newAttr.Value = attr.Value;
                                    // ".." from an attribute selects the element that owns it. The
                                    // old attribute is removed before the new one is appended, so
                                    // the rewritten attribute ends up last on the element. If the
                                    // element already had a plain attribute with that name, Append
                                    // replaces it.
                                    XmlNode owner = attr.SelectSingleNode("..");
                                    owner.Attributes.Remove(attr as XmlAttribute);
                                    owner.Attributes.Append(newAttr);
                                }
                            }
                        }
                    }
                }
            }
            // E.g., WebSite Summary
            foreach (Annotation an in Annotations)
            {
                if (an.Xml != null)
                {
                    foreach (XmlNode node in an.Xml.Nodes)
                    {
                        XmlNodeList xnl = node.SelectNodes("//@*");
                        foreach (XmlNode attr in xnl.Cast<XmlNode>().ToList())
                        {
                            if (attr.NamespaceURI == "http://docbook.org/ns/docbook")
                            {
                                // Replace the docbook attribute with one without a namespace.
                                XmlAttribute newAttr = node.OwnerDocument.CreateAttribute(attr.LocalName);
                                newAttr.Value = attr.Value;
                                XmlNode owner = attr.SelectSingleNode("..");
                                owner.Attributes.Remove(attr as XmlAttribute);
                                owner.Attributes.Append(newAttr);
                            }
                        }
                    }
                }
            }
        }

        public override void Close()
        {
            // Each source is cancelled before the image cache is closed. As in Upgrade, every
            // source must be a WebsiteSource for the cast in the foreach to succeed.
            foreach (WebsiteSource source in this.Sources)
            {
                source.Cancel();
            }
            // ImageCache may be null, for example when nothing has created it yet, so it is closed
            // only when present.
            if (ImageCache != null)
            {
                ImageCache.Close();
            }
        }

        public override void Serialize(XmlWriter writer)
        {
            // Checks the writer before any serializer is built, so a null writer fails with
            // ArgumentNullException and nothing is written.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // Uses the runtime type and the same overrides that Open uses, so a file written here
            // can be read back by Open.
            XmlSerializer s = new XmlSerializer(GetType(), GetSerializationOverrides());
            s.Serialize(writer, this);
        }

        /// <summary>
        /// Builds overrides that serialize the Sources member of Project as an array element named
        /// "Sources", with one item type for each registered source type. For example, two
        /// registered types with tags A and B give
        /// &lt;Sources&gt;&lt;A/&gt;…&lt;B/&gt;&lt;/Sources&gt;. Each element name then selects the
        /// provider type when the file is read.
        /// </summary>
        private static XmlAttributeOverrides GetSerializationOverrides()
        {
            Dictionary<string, SourceType> sourceTypes = WebsiteSourceFactory.GetSourceTypes();
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlArray = new XmlArrayAttribute("Sources");
            foreach (SourceType sourceType in sourceTypes.Values)
            {
                XmlArrayItemAttribute attr = new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType);
                attrs.XmlArrayItems.Add(attr);
            }

            // The override is keyed on typeof(Project) and the member name "Sources", so it
            // applies to the member as Project declares it.
            overrides.Add(typeof(Project), "Sources", attrs);
            return overrides;
        }

        public static WebsiteProject Open(string path)
        {
            // Loads the file through Project.Open with the same overrides that Serialize writes
            // with. The "as" cast returns null if the loaded object is not a WebsiteProject.
            WebsiteProject project = Project.Open(path, typeof(WebsiteProject), WebsiteProject.GetSerializationOverrides()) as WebsiteProject;
            return project;
        }

        public override IDescribable Clone()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares the same Sources list
            // object, and adding or removing sources on one is seen by the other.
            return MemberwiseClone() as IDescribable;
        }

        public override SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            // Delegates to the static lookup on WebsiteSource, so every website project returns
            // the same text for a given custom file.
            return WebsiteSource.GetLanguageText(customFile);
        }

        /// <summary>
        /// Convert this project to WebsiteReferenceSettings.
        /// </summary>
        /// <returns>WebsiteReferenceSettings</returns>
        /// <remarks>This does nothing but create mapped settings.  It does no transformations on the project.</remarks>
        public WebsiteReferenceSettings UpgradeSettings()
        {
            // Starts from a new settings object and adds entries in a fixed order. The order of
            // the Add calls becomes the order of the entries in each list, so moving a block
            // changes the layout order.
            WebsiteReferenceSettings wrs = new WebsiteReferenceSettings();
            //
            // Map website settings.
            //
            #region Convert Website Settings
            WebsiteLayoutSetting setting;
            // Website descriptions and remarks are added only when switched on, and both set
            // OmitMissing to true.
            if (IncludeWebsiteComments)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
                setting.OmitMissing = true;
                wrs.WebsiteLayoutSettings.Add(setting);
            }
            if (IncludeWebsiteRemarks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
                setting.OmitMissing = true;
                wrs.WebsiteLayoutSettings.Add(setting);
            }
            #endregion
            // SeeAlso is added to the website layout whatever the switches say, and its
            // OmitMissing is left at the value set by the WebsiteLayoutSetting constructor.
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.SeeAlso);
            wrs.WebsiteLayoutSettings.Add(setting); 
            // The page summary always gets a Description entry followed by a Pages table.
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
            setting.OmitMissing = true;
            wrs.PageSummaryLayoutSettings.Add(setting);
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Pages);
            // The table always has a Name column at width 35, and gets a Description column at
            // width 65 only when page comments are on. AdjustColumnWidths therefore receives
            // either 35 and 65, which sum to 100, or 35 alone.
            setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
            if (IncludePageComments)
            {
                setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
            }
            LayoutControl.AdjustColumnWidths(setting.Settings);
            wrs.PageSummaryLayoutSettings.Add(setting);
            if (IncludePageComments)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
                // Unlike most entries, this one follows the inherited MarkMissingDescriptions:
                // when that is true, OmitMissing is false and the entry stays in even without a
                // description.
                setting.OmitMissing = !MarkMissingDescriptions;
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageTitle)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.PageTitle);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageScreenshot)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Screenshot);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }

            // Entries that list other items, such as ReferencedBy, links, images, media, style
            // sheets and scripts, each get a single Name column of width 100.
            if (IncludePageReferences)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ReferencedBy);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageRemarks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }

            // Page LastModified does not set OmitMissing, while the image version below sets it to
            // true.
            if (IncludePageLastModified)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.LastModified);
                wrs.PageLayoutSettings.Add(setting);
            }

            // Pages map file length to ContentLength, while images, style sheets, scripts and
            // media map it to FileLength.
            if (IncludePageFileLength)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ContentLength);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageAuthor)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Author);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageKeywords)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Keywords);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageInternalLinks)
            {                
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.InternalLinks);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageExternalLinks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ExternalLinks);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageImages)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Images);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageMedia)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.EmbeddedMedia);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageStyleSheets)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.StyleSheets);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageScripts)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Scripts);
                setting.OmitMissing = true;
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                wrs.PageLayoutSettings.Add(setting);
            }

            if (IncludePageMetaTags)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.MetaTags);
                setting.OmitMissing = true;
                wrs.PageLayoutSettings.Add(setting);
            }
            #region Images
            //
            // Images.
            //
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
            setting.OmitMissing = true;
            wrs.ImageSummaryLayoutSettings.Add(setting);            
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Images);
            setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
            if (IncludeImageComments)
            {
                setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
            }
            LayoutControl.AdjustColumnWidths(setting.Settings);
            wrs.ImageSummaryLayoutSettings.Add(setting);
            if (IncludeImageComments)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
                // As for pages, the image Description entry is kept when MarkMissingDescriptions
                // is true and omitted when missing otherwise.
                setting.OmitMissing = !MarkMissingDescriptions;
                wrs.ImageLayoutSettings.Add(setting);
            }
            if (IncludeImageThumbnail)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Thumbnail);
                setting.OmitMissing = true;
                wrs.ImageLayoutSettings.Add(setting);
            }

            if (IncludeImageType)
            {
                // ImageType leaves OmitMissing at its constructor value, unlike the other optional
                // image entries.
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ImageType);
                wrs.ImageLayoutSettings.Add(setting);
            }
            if (IncludeImageReferences)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ReferencedBy);
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                setting.OmitMissing = true;
                wrs.ImageLayoutSettings.Add(setting);
            }
            if (IncludeImageRemarks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
                setting.OmitMissing = true;
                wrs.ImageLayoutSettings.Add(setting);
            }
            if (IncludeImageLastModified)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.LastModified);
                setting.OmitMissing = true;
                wrs.ImageLayoutSettings.Add(setting);
            }
            if (IncludeImageFileLength)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.FileLength);
                setting.OmitMissing = true;
                wrs.ImageLayoutSettings.Add(setting);
            }
            #endregion
            #region Stylesheets
            // The style sheet summary has the same shape, keyed on IncludeStyleSheetComments.
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
            setting.OmitMissing = true;
            wrs.StyleSheetSummaryLayoutSettings.Add(setting);
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.StyleSheets);
            setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
            if (IncludeStyleSheetComments)
            {
                setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
            }
            LayoutControl.AdjustColumnWidths(setting.Settings);
            wrs.StyleSheetSummaryLayoutSettings.Add(setting);
            if (IncludeStyleSheetComments)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
                setting.OmitMissing = !MarkMissingDescriptions;
                wrs.StyleSheetLayoutSettings.Add(setting);
            }
            if (IncludeStyleSheetReferences)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ReferencedBy);
                setting.AddSetting(WebsiteLayoutPropertyType.Name, 100);
                setting.OmitMissing = true;
                wrs.StyleSheetLayoutSettings.Add(setting);
            }
            if (IncludeStyleSheetRemarks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
                setting.OmitMissing = true;
                wrs.StyleSheetLayoutSettings.Add(setting);
            }
            if (IncludeStyleSheetLastModified)
            {
                // Style sheet LastModified leaves OmitMissing at its constructor value.
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.LastModified);
                wrs.StyleSheetLayoutSettings.Add(setting);
            }
            if (IncludeStyleSheetFileLength)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.FileLength);
                setting.OmitMissing = true;
                wrs.StyleSheetLayoutSettings.Add(setting);
            }
            #endregion
            #region Scripts
            // The script summary has the same shape, keyed on IncludeScriptComments.
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
            setting.OmitMissing = true;
            wrs.ScriptSummaryLayoutSettings.Add(setting);
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Scripts);
            setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
            if (IncludeScriptComments)
            {
                setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
            }
            LayoutControl.AdjustColumnWidths(setting.Settings);
            wrs.ScriptSummaryLayoutSettings.Add(setting);
            if (IncludeScriptComments)
            {
                // No script detail entry sets OmitMissing, and the Description entry here does not
                // follow MarkMissingDescriptions.
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
                wrs.ScriptLayoutSettings.Add(setting);
            }
            if (IncludeScriptRemarks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
                wrs.ScriptLayoutSettings.Add(setting);
            }
            if (IncludeScriptFileLength)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.FileLength);
                wrs.ScriptLayoutSettings.Add(setting);
            }
            if (IncludeScriptLastModified)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.LastModified);
                wrs.ScriptLayoutSettings.Add(setting);
            }
            if (IncludeScriptLanguage)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.ScriptLanguage);
                wrs.ScriptLayoutSettings.Add(setting);
            }
            #endregion
            #region Media
            //
            // Media.
            //
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
            setting.OmitMissing = true;
            wrs.EmbeddedMediaSummaryLayoutSettings.Add(setting);
            setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.EmbeddedMedia);
            setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
            if (IncludeMediaComments)
            {
                setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
            }
            LayoutControl.AdjustColumnWidths(setting.Settings);
            wrs.EmbeddedMediaSummaryLayoutSettings.Add(setting);
            if (IncludeMediaComments)
            {
                // Like the script section, no media detail entry sets OmitMissing or reads
                // MarkMissingDescriptions.
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
                wrs.EmbeddedMediaLayoutSettings.Add(setting);
            }
            if (IncludeMediaRemarks)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
                wrs.EmbeddedMediaLayoutSettings.Add(setting);
            }
            if (IncludeMediaFileLength)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.FileLength);
                wrs.EmbeddedMediaLayoutSettings.Add(setting);
            }
            if (IncludeMediaLastModified)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.LastModified);
                wrs.EmbeddedMediaLayoutSettings.Add(setting);
            }
            if (IncludeMediaType)
            {
                setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.MediaType);
                wrs.EmbeddedMediaLayoutSettings.Add(setting);
            }
            #endregion
            
            // The project itself is not modified; callers receive only the mapped settings.
            return wrs;
        }

        public override bool Build(IProductLicense license, string outputName, bool view)
        {
            // Throws NotSupportedException for every argument combination, so Build must not be
            // called on this project type.
            throw new NotSupportedException();
        }
    }
}
