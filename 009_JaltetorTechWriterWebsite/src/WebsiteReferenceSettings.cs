/*
 * Holds the choices for a website reference output. There is one flag for each detail that a
 * website, page, image, style sheet, media or script topic may include, one merge flag per item
 * category, and the layout setting lists for each category's topics and summaries. The constructor
 * sets the flag defaults and leaves every layout list empty; CreateDefaultSettings then fills the
 * lists from WebsiteLayoutFactory. Every value sits behind a public get/set property except
 * IncludeSourceComments, and the list properties are tagged so XmlSerializer handles their items
 * as WebsiteLayoutSetting. AreTopicsMerged maps a category name to its merge flag.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
    public class WebsiteReferenceSettings : IWebsiteReferenceSettings
    {
        #region -- Fields --

        /// <summary>
        /// Website-level flags. The constructor sets all of them to true except mGroupCommonItems.
        /// </summary>
        private bool mIncludeWebsiteDomain;
        private bool mIncludeWebsiteHomePage;
        private bool mIncludeWebsiteComments;
        private bool mIncludeWebsiteRemarks;
        private bool mGroupCommonItems;
        
        /// <summary>
        /// Page flags. The constructor turns on all of them except mIncludePageReferences.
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

        /// <summary>
        /// Image flags. Each is true by default except mIncludeImageReferences, and the same holds
        /// for the style sheet, media and script groups below: only the References flag of each
        /// group starts false.
        /// </summary>
        private bool mIncludeImageLastModified;
        private bool mIncludeImageComments;
        private bool mIncludeImageThumbnail;
        private bool mIncludeImageRemarks;
        private bool mIncludeImageFileLength;
        private bool mIncludeImageType;
        private bool mIncludeImageReferences;

        private bool mIncludeStyleSheetComments;
        private bool mIncludeStyleSheetRemarks;
        private bool mIncludeStyleSheetLastModified;
        private bool mIncludeStyleSheetFileLength;
        private bool mIncludeStyleSheetReferences;

        /// <summary>
        /// Media flags followed by script flags. mIncludeScriptLanguage has no counterpart in the
        /// other groups.
        /// </summary>
        private bool mIncludeMediaType;
        private bool mIncludeMediaRemarks;
        private bool mIncludeMediaLastModified;
        private bool mIncludeMediaComments;
        private bool mIncludeMediaFileLength;
        private bool mIncludeMediaReferences;
        private bool mIncludeScriptComments;
        private bool mIncludeScriptRemarks;
        private bool mIncludeScriptLastModified;
        private bool mIncludeScriptFileLength;
        private bool mIncludeScriptLanguage;
        private bool mIncludeScriptReferences;

        /// <summary>
        /// One merge flag per item category, all false by default. AreTopicsMerged picks among them
        /// by category name, and StyleSheetOptionsControl binds its checkbox to the style sheet
        /// one.
        /// </summary>
        private bool mMergePageTopics;
        private bool mMergeImageTopics;
        private bool mMergeStyleSheetTopics;
        private bool mMergeMediaTopics;
        private bool mMergeScriptTopics;

        /// <summary>
        /// Topic layout lists: one per item category plus one for the website itself. They start
        /// empty rather than null, so a plain new instance can be enumerated; the property setters
        /// accept any list, null included.
        /// </summary>
        private List<LayoutSetting> mWebsiteLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mPageLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mStyleSheetLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mImageLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mEmbeddedMediaLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mScriptLayoutSettings = new List<LayoutSetting>();

        /// <summary>
        /// Summary layout lists exist for the five item categories but not for the website.
        /// </summary>
        private List<LayoutSetting> mPageSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mStyleSheetSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mImageSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mEmbeddedMediaSummaryLayoutSettings = new List<LayoutSetting>();
        private List<LayoutSetting> mScriptSummaryLayoutSettings = new List<LayoutSetting>();

        #endregion
        #region -- Constructors --

        /// <summary>
        /// Only the bool fields get defaults here. The layout lists stay empty until a caller, such
        /// as CreateDefaultSettings, assigns them.
        /// </summary>
        public WebsiteReferenceSettings()
            : base()
        {
            // Each assignment sets a separate field, so their order doesn't matter. Any field not
            // assigned here keeps the C# default of false: GroupCommonItems, the five References
            // flags and the five Merge flags.
            mIncludeScriptComments = true;

            mIncludeWebsiteHomePage = true;
            mIncludeWebsiteDomain = true;
            mIncludeWebsiteComments = true;

            mIncludePageComments = true;

            mIncludePageScreenshot = true;
            mIncludePageLastModified = true;
            mIncludePageTitle = true;
            mIncludePageImages = true;
            mIncludePageScripts = true;
            mIncludePageStyleSheets = true;
            mIncludePageMedia = true;
            mIncludePageInternalLinks = true;
            mIncludePageExternalLinks = true;

            mIncludeMediaComments = true;

            
            mIncludePageAuthor = true;
            mIncludePageKeywords = true;
            mIncludePageMetaTags = true;

            mIncludeMediaType = true;
            mIncludeMediaRemarks = true;
            mIncludeMediaLastModified = true;
            mIncludeMediaFileLength = true;

            mIncludeImageComments = true;
            mIncludeImageThumbnail = true;
            mIncludeImageRemarks = true;
            mIncludeImageLastModified = true;
            
            mIncludeStyleSheetComments = true;
            mIncludeStyleSheetRemarks = true;
            mIncludeStyleSheetFileLength = true;
            mIncludeStyleSheetLastModified = true;

            mIncludePageFileLength = true;
            mIncludeImageFileLength = true;
            mIncludeWebsiteRemarks = true;
            mIncludePageRemarks = true;
            mIncludeScriptRemarks = true;
            mIncludeScriptLastModified = true;
            mIncludeScriptFileLength = true;
            mIncludeScriptLanguage = true;
            mIncludeImageType = true;
        }

        #endregion
        #region -- Properties --

        /// <summary>
        /// XmlArrayItem tells XmlSerializer to write and read the items of this LayoutSetting list
        /// as WebsiteLayoutSetting elements, so deserialization creates that type. The same
        /// attribute is repeated on each list property below.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> WebsiteLayoutSettings
        {
            get { return mWebsiteLayoutSettings; }
            set { mWebsiteLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> PageLayoutSettings
        {
            get { return mPageLayoutSettings; }
            set { mPageLayoutSettings = value; }
        }
        /// <summary>
        /// StyleSheetOptionsControl.Bind passes this list to its topic LayoutControl, together with
        /// the style sheet layout properties and default settings from WebsiteLayoutFactory.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> StyleSheetLayoutSettings
        {
            get { return mStyleSheetLayoutSettings; }
            set { mStyleSheetLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> ImageLayoutSettings
        {
            get { return mImageLayoutSettings; }
            set { mImageLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> ScriptLayoutSettings
        {
            get { return mScriptLayoutSettings; }
            set { mScriptLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> EmbeddedMediaLayoutSettings
        {
            get { return mEmbeddedMediaLayoutSettings; }
            set { mEmbeddedMediaLayoutSettings = value; }
        }

        /// <summary>
        /// Summary lists, one per item category. CreateDefaultSettings fills each one with the
        /// matching WebsiteLayoutFactory default.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> PageSummaryLayoutSettings
        {
            get { return mPageSummaryLayoutSettings; }
            set { mPageSummaryLayoutSettings = value; }
        }
        /// <summary>
        /// StyleSheetOptionsControl.Bind passes this list to its summary LayoutControl, along with
        /// the style sheet summary properties and defaults.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> StyleSheetSummaryLayoutSettings
        {
            get { return mStyleSheetSummaryLayoutSettings; }
            set { mStyleSheetSummaryLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> ImageSummaryLayoutSettings
        {
            get { return mImageSummaryLayoutSettings; }
            set { mImageSummaryLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> EmbeddedMediaSummaryLayoutSettings
        {
            get { return mEmbeddedMediaSummaryLayoutSettings; }
            set { mEmbeddedMediaSummaryLayoutSettings = value; }
        }
        [System.Xml.Serialization.XmlArrayItem(typeof(WebsiteLayoutSetting))]
        public List<LayoutSetting> ScriptSummaryLayoutSettings
        {
            get { return mScriptSummaryLayoutSettings; }
            set { mScriptSummaryLayoutSettings = value; }
        }

        /// <summary>
        /// Stays false unless set, because the constructor never assigns it.
        /// </summary>
        public bool GroupCommonItems
        {
            get { return mGroupCommonItems; }
            set { mGroupCommonItems = value; }
        }

        /// <summary>
        /// Like every flag property that follows, this one reads and writes its field directly,
        /// with no validation and no change notification.
        /// </summary>
        public bool IncludeWebsiteDomain
        {
            get { return mIncludeWebsiteDomain; }
            set { mIncludeWebsiteDomain = value; }
        }

        public bool IncludeWebsiteHomePage
        {
            get { return mIncludeWebsiteHomePage; }
            set { mIncludeWebsiteHomePage = value; }
        }

        public bool IncludeWebsiteRemarks
        {
            get { return mIncludeWebsiteRemarks; }
            set { mIncludeWebsiteRemarks = value; }
        }

        public bool IncludePageRemarks
        {
            get { return mIncludePageRemarks; }
            set { mIncludePageRemarks = value; }
        }

        public bool IncludePageTitle
        {
            get { return mIncludePageTitle; }
            set { mIncludePageTitle = value; }
        }

        public bool IncludePageScreenshot
        {
            get { return mIncludePageScreenshot;}
            set { mIncludePageScreenshot = value; }
        }

        public bool IncludePageLastModified
        {
            get { return mIncludePageLastModified; }
            set { mIncludePageLastModified = value; }
        }

        public bool IncludePageComments
        {
            get { return mIncludePageComments; }
            set { mIncludePageComments = value; }
        }

        public bool IncludePageAuthor
        {
            get { return mIncludePageAuthor; }
            set { mIncludePageAuthor = value; }
        }
        /// <summary>
        /// Author, keywords and meta tags all default to true.
        /// </summary>
        public bool IncludePageKeywords
        {
            get { return mIncludePageKeywords; }
            set { mIncludePageKeywords = value; }
        }
        public bool IncludePageMetaTags
        {
            get { return mIncludePageMetaTags; }
            set { mIncludePageMetaTags = value; }
        }

        public bool IncludePageImages
        {
            get { return mIncludePageImages; }
            set { mIncludePageImages = value; }
        }

        public bool IncludePageStyleSheets
        {
            get { return mIncludePageStyleSheets; }
            set { mIncludePageStyleSheets = value; }
        }

        public bool IncludePageScripts
        {
            get { return mIncludePageScripts; }
            set { mIncludePageScripts = value; }
        }

        public bool IncludePageMedia
        {
            get { return mIncludePageMedia; }
            set { mIncludePageMedia = value; }
        }

        public bool IncludePageInternalLinks
        {
            get { return mIncludePageInternalLinks; }
            set { mIncludePageInternalLinks = value; }
        }

        public bool IncludePageExternalLinks
        {
            get { return mIncludePageExternalLinks; }
            set { mIncludePageExternalLinks = value; }
        }

        public bool IncludeImageComments
        {
            get { return mIncludeImageComments; }
            set { mIncludeImageComments = value; }
        }

        /// <summary>
        /// Unlike the other page flags, this one starts false.
        /// </summary>
        public bool IncludePageReferences
        {
            get { return mIncludePageReferences; }
            set { mIncludePageReferences = value; }
        }

        public bool IncludeImageType
        {
            get { return mIncludeImageType; }
            set { mIncludeImageType = value; }
        }

        /// <summary>
        /// Defaults to false, as do the References flags for style sheets, media and scripts.
        /// </summary>
        public bool IncludeImageReferences
        {
            get { return mIncludeImageReferences; }
            set { mIncludeImageReferences = value; }
        }

        public bool IncludeImageThumbnail
        {
            get { return mIncludeImageThumbnail; }
            set { mIncludeImageThumbnail = value; }
        }

        public bool IncludeImageRemarks
        {
            get { return mIncludeImageRemarks; }
            set { mIncludeImageRemarks = value; }
        }

        public bool IncludeImageLastModified
        {
            get { return mIncludeImageLastModified; }
            set { mIncludeImageLastModified = value; }
        }

        /// <summary>
        /// Style sheet detail flags. A new instance has comments, remarks, last-modified and file
        /// length on, and references off.
        /// </summary>
        public bool IncludeStyleSheetComments
        {
            get { return mIncludeStyleSheetComments; }
            set { mIncludeStyleSheetComments = value; }
        }

        public bool IncludeStyleSheetRemarks
        {
            get { return mIncludeStyleSheetRemarks; }
            set { mIncludeStyleSheetRemarks = value; }
        }

        public bool IncludeStyleSheetLastModified
        {
            get { return mIncludeStyleSheetLastModified; }
            set { mIncludeStyleSheetLastModified = value; }
        }

        public bool IncludeStyleSheetReferences
        {
            get { return mIncludeStyleSheetReferences; }
            set { mIncludeStyleSheetReferences = value; }
        }

        public bool IncludeStyleSheetFileLength
        {
            get { return mIncludeStyleSheetFileLength; }
            set { mIncludeStyleSheetFileLength = value; }
        }

        /// <summary>
        /// Every item category has a file-length flag, and each one defaults to true.
        /// </summary>
        public bool IncludeImageFileLength
        {
            get { return mIncludeImageFileLength; }
            set { mIncludeImageFileLength = value; }
        }

        public bool IncludePageFileLength
        {
            get { return mIncludePageFileLength; }
            set { mIncludePageFileLength = value; }
        }

        public bool IncludeScriptComments
        {
            get { return mIncludeScriptComments; }
            set { mIncludeScriptComments = value; }
        }

        public bool IncludeScriptReferences
        {
            get { return mIncludeScriptReferences; }
            set { mIncludeScriptReferences = value; }
        }

        public bool IncludeScriptRemarks
        {
            get { return mIncludeScriptRemarks; }
            set { mIncludeScriptRemarks = value; }
        }

        public bool IncludeScriptLastModified
        {
            get { return mIncludeScriptLastModified; }
            set { mIncludeScriptLastModified = value; }
        }

        public bool IncludeScriptFileLength
        {
            get { return mIncludeScriptFileLength; }
            set { mIncludeScriptFileLength = value; }
        }
        /// <summary>
        /// The language flag exists only for scripts; it defaults to true.
        /// </summary>
        public bool IncludeScriptLanguage
        {
            get { return mIncludeScriptLanguage; }
            set { mIncludeScriptLanguage = value; }
        }

        public bool IncludeWebsiteComments
        {
            get { return mIncludeWebsiteComments; }
            set { mIncludeWebsiteComments = value; }
        }

        //
        // --- Support topics displayed a single source ---
        //
        public bool MergePageTopics
        {
            get { return mMergePageTopics; }
            set { mMergePageTopics = value; }
        }

        /// <summary>
        /// AreTopicsMerged returns this value for the name "Images".
        /// </summary>
        public bool MergeImageTopics
        {
            get { return mMergeImageTopics; }
            set { mMergeImageTopics = value; }
        }

        /// <summary>
        /// StyleSheetOptionsControl binds its checkbox to this property through the string
        /// "MergeStyleSheetTopics", so a rename breaks that binding at run time, not at compile
        /// time. The class raises no change event, so the checkbox takes the value when Bind runs,
        /// and a later assignment in code does not show in it.
        /// </summary>
        public bool MergeStyleSheetTopics
        {
            get { return mMergeStyleSheetTopics; }
            set { mMergeStyleSheetTopics = value; }
        }

        public bool MergeMediaTopics
        {
            get { return mMergeMediaTopics; }
            set { mMergeMediaTopics = value; }
        }

        /// <summary>
        /// AreTopicsMerged returns this value for the name "Scripts".
        /// </summary>
        public bool MergeScriptTopics
        {
            get { return mMergeScriptTopics; }
            set { mMergeScriptTopics = value; }
        }

        //
        // --- This is actually a Website property but the interface
        // --- requires it because of the way things are implemented ---
        //

        public bool IncludeSourceComments
        {
            // Read-only and backed by mIncludeWebsiteComments, so it always equals
            // IncludeWebsiteComments. XmlSerializer skips properties without a setter, so the
            // value is stored only once, through IncludeWebsiteComments.
            get { return mIncludeWebsiteComments; }
        }

        /// <summary>
        /// Media flags. All are true by default except IncludeMediaReferences.
        /// </summary>
        public bool IncludeMediaComments
        {
            get { return mIncludeMediaComments; }
            set { mIncludeMediaComments = value; }
        }

        public bool IncludeMediaType
        {
            get { return mIncludeMediaType; }
            set { mIncludeMediaType = value; }
        }

        public bool IncludeMediaRemarks
        {
            get { return mIncludeMediaRemarks; }
            set { mIncludeMediaRemarks = value; }
        }

        public bool IncludeMediaReferences
        {
            get { return mIncludeMediaReferences; }
            set { mIncludeMediaReferences = value; }
        }

        public bool IncludeMediaLastModified
        {
            get { return mIncludeMediaLastModified; }
            set { mIncludeMediaLastModified = value; }
        }

        public bool IncludeMediaFileLength
        {
            get { return mIncludeMediaFileLength; }
            set { mIncludeMediaFileLength = value; }
        }

        #endregion
        #region -- Public Methods --

        /// <summary>
        /// Maps a category name to its merge flag. The match is exact and case-sensitive; an
        /// unknown name or null matches no case and gets false.
        /// </summary>
        public bool AreTopicsMerged( string itemType )
        {
            switch ( itemType )
            {
                // Example: with MergeStyleSheetTopics true, "Style Sheets" returns true, while
                // "style sheets" or "StyleSheets" return false. "Style Sheets" is also the Heading
                // of StyleSheetOptionsControl.
                case "Pages":
                    return this.MergePageTopics;
                case "Images":
                    return this.MergeImageTopics;
                case "Style Sheets":
                    return this.MergeStyleSheetTopics;
                case "Embedded Media":
                    return this.MergeMediaTopics;
                case "Scripts":
                    return this.MergeScriptTopics;
            }
            return false;
        }

        /// <summary>
        /// Builds a complete default: the constructor's flag defaults plus every layout list filled
        /// from WebsiteLayoutFactory. Each call makes a new settings object.
        /// </summary>
        public static WebsiteReferenceSettings CreateDefaultSettings()
        {
            WebsiteReferenceSettings settings = new WebsiteReferenceSettings();

            // These assignments replace the empty lists created by the field initializers.
            settings.WebsiteLayoutSettings = WebsiteLayoutFactory.GetDefaultWebsiteSettings();
            settings.PageLayoutSettings = WebsiteLayoutFactory.GetDefaultPageSettings();
            settings.StyleSheetLayoutSettings = WebsiteLayoutFactory.GetDefaultStyleSheetSettings();
            settings.ImageLayoutSettings = WebsiteLayoutFactory.GetDefaultImageSettings();
            settings.EmbeddedMediaLayoutSettings = WebsiteLayoutFactory.GetDefaultEmbeddedMediaSettings();
            settings.ScriptLayoutSettings = WebsiteLayoutFactory.GetDefaultScriptSettings();

            // Summary defaults for the five item categories; there is no website summary list to
            // fill.
            settings.PageSummaryLayoutSettings = WebsiteLayoutFactory.GetDefaultPageSummarySettings();
            settings.StyleSheetSummaryLayoutSettings = WebsiteLayoutFactory.GetDefaultStyleSheetSummarySettings();
            settings.ImageSummaryLayoutSettings = WebsiteLayoutFactory.GetDefaultImageSummarySettings();
            settings.EmbeddedMediaSummaryLayoutSettings = WebsiteLayoutFactory.GetDefaultEmbeddedMediaSummarySettings();
            settings.ScriptSummaryLayoutSettings = WebsiteLayoutFactory.GetDefaultScriptSummarySettings();
            
            return settings;
        }

        #endregion
    }
}
