#pragma warning disable 1591

namespace Jaltetor.TechWriter.Website
{
    using System;
    
    
    /// <summary>
    /// Defines a property of the website layout topic.
    /// </summary>
    public enum WebsiteLayoutPropertyType
    {
        
        /// <summary>
        /// Unspecified.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Web pages in the website.
        /// </summary>
        Pages = 1,
        
        /// <summary>
        /// Cascading Style Sheet (CSS) files used in the pages of the website.
        /// </summary>
        StyleSheets = 2,
        
        /// <summary>
        /// Image or Vector files used in the pages of the website.
        /// </summary>
        Images = 3,
        
        /// <summary>
        /// Media files used in the pages of the website.
        /// </summary>
        EmbeddedMedia = 4,
        
        /// <summary>
        /// Script files used in the pages of the website.
        /// </summary>
        Scripts = 5,
        
        /// <summary>
        /// Object name.
        /// </summary>
        Name = 6,
        
        /// <summary>
        /// Concise description of the object.
        /// </summary>
        Description = 7,
        
        /// <summary>
        /// Detailed definition of the object.
        /// </summary>
        Definition = 8,
        
        /// <summary>
        /// Comments regarding the object.
        /// </summary>
        Remarks = 9,
        
        /// <summary>
        /// References to related objects.
        /// </summary>
        SeeAlso = 10,
        
        /// <summary>
        /// Other objects that use this one.
        /// </summary>
        ReferencedBy = 11,
        
        /// <summary>
        /// Title of the web page.
        /// </summary>
        PageTitle = 12,
        
        /// <summary>
        /// Screenshot of the web page when rendered by a browser.
        /// </summary>
        Screenshot = 13,
        
        /// <summary>
        /// Short date and full time of the last modification.
        /// </summary>
        LastModified = 14,
        
        /// <summary>
        /// Length of the entire web page data.
        /// </summary>
        FileLength = 15,
        
        /// <summary>
        /// Author of the web page.
        /// </summary>
        Author = 16,
        
        /// <summary>
        /// List of keywords found in the web page.
        /// </summary>
        Keywords = 17,
        
        /// <summary>
        /// List of internal HTML hyperlinks to other pages and sections in the website.
        /// </summary>
        InternalLinks = 18,
        
        /// <summary>
        /// List of external HTML hyperlinks to other websites.
        /// </summary>
        ExternalLinks = 19,
        
        /// <summary>
        /// Internet type of the image file.
        /// </summary>
        ImageType = 20,
        
        /// <summary>
        /// Internet type of the media file.
        /// </summary>
        MediaType = 21,
        
        /// <summary>
        /// Thumbnail view of the image or vector file.
        /// </summary>
        Thumbnail = 22,
        
        /// <summary>
        /// Script language used by the file.
        /// </summary>
        ScriptLanguage = 23,
        
        /// <summary>
        /// The meta tags section of the web page.
        /// </summary>
        MetaTags = 24,
        
        /// <summary>
        /// Home page of the website.
        /// </summary>
        HomePage = 25,
        
        /// <summary>
        /// Root domain name of the website.
        /// </summary>
        Domain = 26,
        
        /// <summary>
        /// Each member carries an explicit number, from None = 0 to UserDefined = 28 with no gaps,
        /// so a member's integer form stays the same when another member is added with its own new
        /// number.
        /// </summary>
        ContentLength = 27,
        
        /// <summary>
        /// User-defined property.
        /// </summary>
        UserDefined = 28,
    }
    
    /// <summary>
    /// Defines options for generating a website reference.
    /// </summary>
    public interface IWebsiteReferenceSettings
    {
        /// <summary>
        /// Flags are named Include, then the file kind, then the detail, and each one decides
        /// whether that detail is written for that kind of file. No defaults are set here, so each
        /// implementer chooses the starting state.
        /// </summary>
        bool IncludeImageComments { get; set; }
        bool IncludeImageFileLength { get; set; }
        bool IncludeImageLastModified { get; set; }
        bool IncludeImageReferences { get; set; }
        bool IncludeImageRemarks { get; set; }
        bool IncludeImageThumbnail { get; set; }
        bool IncludeImageType { get; set; }
        bool IncludeMediaComments { get; set; }
        bool IncludeMediaFileLength { get; set; }
        bool IncludeMediaLastModified { get; set; }
        bool IncludeMediaReferences { get; set; }
        bool IncludeMediaRemarks { get; set; }
        bool IncludeMediaType { get; set; }
        bool IncludePageAuthor { get; set; }
        bool IncludePageComments { get; set; }
        bool IncludePageExternalLinks { get; set; }
        bool IncludePageFileLength { get; set; }
        /// <summary>
        /// These four page flags match the Images, EmbeddedMedia, Scripts and StyleSheets kinds of
        /// the layout topic, and they list the files a page uses.
        /// </summary>
        bool IncludePageImages { get; set; }
        bool IncludePageInternalLinks { get; set; }
        bool IncludePageKeywords { get; set; }
        bool IncludePageLastModified { get; set; }
        bool IncludePageMedia { get; set; }
        bool IncludePageMetaTags { get; set; }
        bool IncludePageReferences { get; set; }
        bool IncludePageRemarks { get; set; }
        bool IncludePageScreenshot { get; set; }
        bool IncludePageScripts { get; set; }
        bool IncludePageStyleSheets { get; set; }
        bool IncludePageTitle { get; set; }
        bool IncludeScriptComments { get; set; }
        bool IncludeScriptFileLength { get; set; }
        bool IncludeScriptLanguage { get; set; }
        bool IncludeScriptLastModified { get; set; }
        bool IncludeScriptReferences { get; set; }
        bool IncludeScriptRemarks { get; set; }
        bool IncludeStyleSheetComments { get; set; }
        bool IncludeStyleSheetFileLength { get; set; }
        bool IncludeStyleSheetLastModified { get; set; }
        bool IncludeStyleSheetReferences { get; set; }
        bool IncludeStyleSheetRemarks { get; set; }
        /// <summary>
        /// Only the website itself has Domain and HomePage details, matching the Domain and
        /// HomePage layout properties.
        /// </summary>
        bool IncludeWebsiteComments { get; set; }
        bool IncludeWebsiteDomain { get; set; }
        bool IncludeWebsiteHomePage { get; set; }
        bool IncludeWebsiteRemarks { get; set; }
        /// <summary>
        /// There is one Merge flag for each file kind but none for the website, which is a single
        /// topic.
        /// </summary>
        bool MergeImageTopics { get; set; }
        bool MergeMediaTopics { get; set; }
        bool MergePageTopics { get; set; }
        bool MergeScriptTopics { get; set; }
        bool MergeStyleSheetTopics { get; set; }
    }
}

#pragma warning restore 1591
