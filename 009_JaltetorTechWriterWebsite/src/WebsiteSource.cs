/*
 * Holds a website source's crawl settings and the pages, images, style sheets, scripts and media a
 * crawl found, and answers the generic Source queries over those five item types, keyed by the
 * type-name constants. ApplyFilters sets each item's Exclude flag and the ExcludeAll flags from
 * Filters. CacheItemReferences runs ApplyFilters first and then records, for each included page,
 * the internal items it refers to. Some type-keyed methods handle Source.Sources and others reject
 * it. Layout settings come from the project's WebsiteReferenceSettings, and layout properties come
 * from WebsiteLayoutFactory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
    /// <summary>
    /// Base of the website sources: the crawl settings the source pages bind, the crawled pages,
    /// images, style sheets, scripts and media, and the Source members over those lists.
    /// </summary>
    public abstract class WebsiteSource : Source
    {
        /// <summary>
        /// Item type names. They key the switches below, name the cache types passed to
        /// AddReference, and are compared with Filter.ItemType and Annotation.ItemType, so changing
        /// one changes which stored filters and annotations match.
        /// </summary>
        public const string PageItems = "Pages";
        public const string ImageItems = "Images";
        public const string StyleSheetItems = "Style Sheets";
        public const string MediaItems = "Embedded Media";
        public const string ScriptItems = "Scripts";

        private string mTitle;
        private DocBookFragment mDescription = DocBookFragment.Empty;
        private List<string> mImageGroups = new List<string>();

        /// <summary>
        /// Defaults for a new source: every list is empty, there is no authentication, crawling is
        /// on, the screen is 1024 by 768 and the wait is one second. Depth 3 and breadth 50 are
        /// preset even though LimitCrawlDepth and LimitCrawlBreadth start false.
        /// </summary>
        public WebsiteSource()
        {
            OtherUrls = new List<string>();
            Pages = new List<WebsitePage>();
            Images = new List<WebsiteImage>();
            StyleSheets = new List<WebsiteStyleSheet>();
            Scripts = new List<WebsiteScript>();
            Media = new List<WebsiteEmbeddedMedia>();
            AuthenticationMode = "None";
            EnablePageCrawling = true;
            PageCrawlDepth = 3;
            PageCrawlBreadth = 50;
            ScreenWidth = 1024;
            ScreenHeight = 768;
            PageWaitTime = 1.0;
        }

        public string RootPath { get; set; }
        public string HomePage { get; set; }
        public List<string> OtherUrls { get; set; }
        public string DynamicParameter { get; set; }
        public bool EnablePageCrawling { get; set; }
        public bool LimitCrawlDepth { get; set; }
        public int PageCrawlDepth { get; set; }
        public bool LimitCrawlBreadth { get; set; }
        public int PageCrawlBreadth { get; set; }
        public string AuthenticationMode { get; set; }
        public string LoginPage { get; set; }
        public string LogoutPage { get; set; }
        public string LoginUsername { get; set; }
        public string LoginPassword { get; set; }
        public string LoginUsernameElement { get; set; }
        public string LoginPasswordElement { get; set; }
        public bool EnableScreenCapture { get; set; }
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }

        /// <summary>
        /// Seconds to wait after each page has loaded, for late content.
        /// </summary>
        public double PageWaitTime { get; set; }

        public List<WebsitePage> Pages { get; set; }
        public List<WebsiteImage> Images { get; set; }
        public List<WebsiteStyleSheet> StyleSheets { get; set; }
        public List<WebsiteScript> Scripts { get; set; }
        public List<WebsiteEmbeddedMedia> Media { get; set; }

        /// <summary>
        /// The image cache groups (screenshots, thumbnails) this source fills.
        /// </summary>
        public List<string> ImageGroups
        {
            // Backed by a field that starts as an empty list, so it is empty rather than null
            // until a caller sets it.
            get { return mImageGroups; }
            set { mImageGroups = value; }
        }

        /// <summary>
        /// The ExcludeAll flags are outputs of ApplyFilters, not settings, and are not serialised.
        /// AllItemsFiltered returns them.
        /// </summary>
        [XmlIgnore]
        public bool ExcludeAllPages { get; set; }
        [XmlIgnore]
        public bool ExcludeAllImages { get; set; }
        [XmlIgnore]
        public bool ExcludeAllStyleSheets { get; set; }
        [XmlIgnore]
        public bool ExcludeAllScripts { get; set; }
        [XmlIgnore]
        public bool ExcludeAllMedia { get; set; }

        [XmlIgnore]
        public string Domain
        {
            // Parses RootPath on each read. RootPath has to be an absolute URI or the Uri
            // constructor throws, and the result is only the host part, without scheme, port or
            // path.
            get { return new Uri(RootPath).Host; }
        }

        [XmlIgnore]
        public override string Title
        {
            // With no title set, a source named Docs shows as "Docs Website"; assigning null
            // brings that default back.
            get { return mTitle == null ? Name + " Website" : mTitle; }
            set { mTitle = value; }
        }

        public override DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public override string SourceFamily
        {
            get { return "Website"; }
        }

        public override string Location
        {
            get { return RootPath; }
        }

        public override Content CreateReferenceContent(Project project)
        {
            return new WebsiteReferenceContent(project);
        }

        public override SortedDictionary<string, string> GetCustomLanguageText(string customFile)
        {
            // Delegates to the static GetLanguageText, so callers with or without an instance get
            // the same map.
            return GetLanguageText(customFile);
        }

        /// <summary>
        /// The website text map with the custom file laid over it; common keys it lacks are added.
        /// </summary>
        public static SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            // The default website text is an embedded resource, and the using block disposes the
            // stream once the maps are built.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Jaltetor.TechWriter.Website.DefaultLanguageText.xml"))
            {
                SortedDictionary<string, string> map = Content.LoadCustomTextMap(Content.LoadTextMap(stream), customFile);
                foreach (KeyValuePair<string, string> pair in Content.LoadCommonTextMap(customFile))
                {
                    // Because of this check, a website or custom entry always wins over a common
                    // entry with the same key.
                    if (!map.ContainsKey(pair.Key))
                        map.Add(pair.Key, pair.Value);
                }
                return map;
            }
        }

        /// <summary>
        /// Every page, image, style sheet, script and media a page refers to is a reference of
        /// that page, so GetReferencedBy lists the pages using an item.
        /// </summary>
        public override void CacheItemReferences(ItemCache cache)
        {
            // Filters run first so that every page's Exclude flag reflects the current Filters
            // before it is read below.
            ApplyFilters();

            foreach (WebsitePage page in Pages)
            {
                // An excluded page records nothing, so an item that only it refers to shows no
                // referrer. The referenced items' own Exclude flags are not checked here.
                if (page.Exclude)
                    continue;
                // Links feed the Pages type, so a page that refers to another page makes the
                // target a page item referenced by this one.
                AddReferences(cache, PageItems, page.Links, page);
                AddReferences(cache, ImageItems, page.Images, page);
                AddReferences(cache, StyleSheetItems, page.StyleSheets, page);
                AddReferences(cache, ScriptItems, page.Scripts, page);
                AddReferences(cache, MediaItems, page.Media, page);
            }
        }

        /// <summary>
        /// Adds one cache entry per internal reference: the referenced item is named by
        /// reference.Name under itemType, and the referrer is always the page under PageItems. A
        /// null list is skipped. External references are dropped because they name nothing in this
        /// source.
        /// </summary>
        private void AddReferences(ItemCache cache, string itemType, List<WebsiteReference> references, WebsitePage page)
        {
            if (references == null)
                return;
            foreach (WebsiteReference reference in references)
            {
                if (!reference.External)
                    cache.AddReference(itemType, reference.Name, PageItems, page.Name, page, this);
            }
        }

        public override string EncodeItemType(string itemType)
        {
            // Maps each item type, Sources included, to a two-letter code. Any other name throws
            // InvalidOperationException rather than the ArgumentException the other type switches
            // raise.
            switch (itemType)
            {
            case PageItems:
                return "PG";
            case ImageItems:
                return "IM";
            case StyleSheetItems:
                return "SS";
            case ScriptItems:
                return "SC";
            case MediaItems:
                return "EM";
            case Source.Sources:
                return "WS";
            default:
                throw new InvalidOperationException("Unknown item type: " + itemType);
            }
        }

        public override bool AllItemsFiltered(string itemType)
        {
            // Sources is never filtered. For the five item types the answer is whatever the last
            // ApplyFilters left, so it is stale until ApplyFilters has run.
            switch (itemType)
            {
            case PageItems:
                return ExcludeAllPages;
            case ImageItems:
                return ExcludeAllImages;
            case StyleSheetItems:
                return ExcludeAllStyleSheets;
            case ScriptItems:
                return ExcludeAllScripts;
            case MediaItems:
                return ExcludeAllMedia;
            case Source.Sources:
                return false;
            default:
                throw new InvalidOperationException("Unknown item type: " + itemType);
            }
        }

        /// <summary>
        /// An exclude filter with pattern "*" excludes the whole type; then each matching filter,
        /// in list order, includes or excludes an item. A type with no item left is all excluded.
        /// </summary>
        public override void ApplyFilters()
        {
            // Each type is filtered on its own, using only the filters whose ItemType equals that
            // type's name.
            ExcludeAllPages = Filter(Pages, PageItems, delegate(WebsitePage i, bool x) { i.Exclude = x; });
            ExcludeAllImages = Filter(Images, ImageItems, delegate(WebsiteImage i, bool x) { i.Exclude = x; });
            ExcludeAllStyleSheets = Filter(StyleSheets, StyleSheetItems, delegate(WebsiteStyleSheet i, bool x) { i.Exclude = x; });
            ExcludeAllScripts = Filter(Scripts, ScriptItems, delegate(WebsiteScript i, bool x) { i.Exclude = x; });
            ExcludeAllMedia = Filter(Media, MediaItems, delegate(WebsiteEmbeddedMedia i, bool x) { i.Exclude = x; });
        }

        /// <summary>
        /// The last matching filter wins because each later match overwrites exclude. For example,
        /// with three pages and the filters Exclude "*" followed by an include that matches one
        /// page, that page ends up included, the other two are excluded, and ExcludeAllPages is
        /// false. An empty list leaves allExcluded true.
        /// </summary>
        private bool Filter<T>(List<T> items, string itemType, Action<T, bool> setExclude) where T : IDescribable
        {
            bool excludeAll = Filters.Exists(delegate(Filter f)
                { return f.ItemType == itemType && f.FilterType == FilterType.Exclude && f.Pattern == "*"; });
            bool allExcluded = true;

            foreach (T item in items)
            {
                bool exclude = excludeAll;
                foreach (Filter filter in Filters)
                {
                    // Item names are upper-cased before matching, so each filter's
                    // RegularExpressionPattern is tested against the upper-case form of the name.
                    if (filter.ItemType == itemType && Regex.IsMatch(item.Name.ToUpper(), filter.RegularExpressionPattern))
                        exclude = filter.FilterType == FilterType.Exclude;
                }
                setExclude(item, exclude);
                allExcluded &= exclude;
            }
            return allExcluded;
        }

        public override List<string> GetTopLevelItemTypes()
        {
            List<string> types = new List<string>();
            // Types appear in a fixed order, and only when their list has items, so an empty list
            // hides its type from the top level.
            if (Pages.Count > 0) types.Add(PageItems);
            if (Images.Count > 0) types.Add(ImageItems);
            if (StyleSheets.Count > 0) types.Add(StyleSheetItems);
            if (Scripts.Count > 0) types.Add(ScriptItems);
            if (Media.Count > 0) types.Add(MediaItems);
            return types;
        }

        public override List<IDescribable> GetTopLevelItems(string itemType)
        {
            switch (itemType)
            {
            case PageItems:
                // ToArray copies the list, so callers get a new list of the same item objects and
                // cannot add to or remove from Pages through it. Sources is not accepted here and
                // throws.
                return new List<IDescribable>(Pages.ToArray());
            case ImageItems:
                return new List<IDescribable>(Images.ToArray());
            case StyleSheetItems:
                return new List<IDescribable>(StyleSheets.ToArray());
            case ScriptItems:
                return new List<IDescribable>(Scripts.ToArray());
            case MediaItems:
                return new List<IDescribable>(Media.ToArray());
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        /// <summary>
        /// Website items have no sub-items.
        /// </summary>
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType, string subItemType)
        {
            return new List<IDescribable>();
        }

        public override string GetItemTypeLabel(string itemType)
        {
            switch (itemType)
            {
            case PageItems:
                return "Page";
            case ImageItems:
                return "Image";
            case StyleSheetItems:
                return "Style Sheet";
            case ScriptItems:
                return "Script";
            case MediaItems:
                return "Embedded Media";
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        public override string GetTypeOfItem(IDescribable item)
        {
            // Checks run in a fixed order and stop at the first type that matches; an IDescribable
            // of any other class throws.
            if (item is WebsitePage) return PageItems;
            if (item is WebsiteImage) return ImageItems;
            if (item is WebsiteStyleSheet) return StyleSheetItems;
            if (item is WebsiteScript) return ScriptItems;
            if (item is WebsiteEmbeddedMedia) return MediaItems;
            if (item is WebsiteSource) return Source.Sources;
            throw new ArgumentException("Invalid item", "item");
        }

        private static WebsiteReferenceSettings GetSettings(Project project)
        {
            // Returns the first WebsiteReferenceSettings among the project's output settings, or
            // null when there is none.
            foreach (object settings in project.GetOutputSettings())
            {
                if (settings is WebsiteReferenceSettings)
                    return (WebsiteReferenceSettings)settings;
            }
            return null;
        }

        public override List<LayoutSetting> GetItemSettings(Project project, string itemType)
        {
            // Sources maps to the website-level layout, and each item type maps to its own list in
            // the project's settings.
            WebsiteReferenceSettings settings = GetSettings(project);
            switch (itemType)
            {
            case Source.Sources:
                return settings.WebsiteLayoutSettings;
            case PageItems:
                return settings.PageLayoutSettings;
            case ImageItems:
                return settings.ImageLayoutSettings;
            case StyleSheetItems:
                return settings.StyleSheetLayoutSettings;
            case ScriptItems:
                return settings.ScriptLayoutSettings;
            case MediaItems:
                return settings.EmbeddedMediaLayoutSettings;
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        public override OrderedDictionary<string, LayoutProperty> GetItemProperties(string itemType)
        {
            // Unlike GetItemSettings, this takes no project: each type maps straight to a
            // WebsiteLayoutFactory method.
            switch (itemType)
            {
            case Source.Sources:
                return WebsiteLayoutFactory.GetWebsiteLayoutProperties();
            case PageItems:
                return WebsiteLayoutFactory.GetPageLayoutProperties();
            case ImageItems:
                return WebsiteLayoutFactory.GetImageLayoutProperties();
            case StyleSheetItems:
                return WebsiteLayoutFactory.GetStyleSheetLayoutProperties();
            case ScriptItems:
                return WebsiteLayoutFactory.GetScriptLayoutProperties();
            case MediaItems:
                return WebsiteLayoutFactory.GetEmbeddedMediaLayoutProperties();
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        public override List<LayoutSetting> GetSummarySettings(Project project, string itemType)
        {
            // Summaries exist only for the five item types; Sources has no summary case and throws
            // ArgumentException here.
            WebsiteReferenceSettings settings = GetSettings(project);
            switch (itemType)
            {
            case PageItems:
                return settings.PageSummaryLayoutSettings;
            case ImageItems:
                return settings.ImageSummaryLayoutSettings;
            case StyleSheetItems:
                return settings.StyleSheetSummaryLayoutSettings;
            case ScriptItems:
                return settings.ScriptSummaryLayoutSettings;
            case MediaItems:
                return settings.EmbeddedMediaSummaryLayoutSettings;
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        public override OrderedDictionary<string, LayoutProperty> GetSummaryProperties(string itemType)
        {
            switch (itemType)
            {
            case PageItems:
                return WebsiteLayoutFactory.GetPageSummaryLayoutProperties();
            case ImageItems:
                return WebsiteLayoutFactory.GetImageSummaryLayoutProperties();
            case StyleSheetItems:
                return WebsiteLayoutFactory.GetStyleSheetSummaryLayoutProperties();
            case ScriptItems:
                return WebsiteLayoutFactory.GetScriptSummaryLayoutProperties();
            case MediaItems:
                return WebsiteLayoutFactory.GetEmbeddedMediaSummaryLayoutProperties();
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        /// <summary>
        /// Annotations on items of a known type that the last crawl did not find.
        /// </summary>
        public override List<Annotation> GetMismatchedAnnotations()
        {
            List<Annotation> badList = new List<Annotation>();
            List<string> itemTypes = GetTopLevelItemTypes();

            foreach (Annotation annotation in Annotations)
            {
                // Annotations on the whole source, or with no item name, are skipped and never
                // reported.
                if (string.IsNullOrEmpty(annotation.ItemName) || annotation.ItemType == Source.Sources)
                    continue;
                // Checking itemTypes first makes a type with no items, or an unknown type, count
                // as mismatched without calling GetTopLevelItems, which throws on names it does
                // not know. Item names are compared exactly, case included.
                if (!itemTypes.Contains(annotation.ItemType) ||
                    !GetTopLevelItems(annotation.ItemType).Exists(delegate(IDescribable item) { return item.Name == annotation.ItemName; }))
                {
                    badList.Add(annotation);
                }
            }
            return badList;
        }
    }
}
