/*
 * Builds, once per application, the fixed catalogues of layout properties and default layout
 * settings for a website topic and for its pages, style sheets, images, embedded media and
 * scripts, and hands the same instances out through public static getters. Each of the six main
 * builders fills an ordered dictionary, keyed by property Id, with WebsiteLayoutProperty entries
 * numbered 1, 2, 3 as they are added. Its forListing flag drops the detail-only entries, so the
 * same method also supplies the columns of a listing. The summary builders nest those listing
 * dictionaries under one Detail entry. Most default settings are picked from the full dictionaries
 * and sorted through CreateSettings, while the website and summary defaults are built directly.
 * All of it runs from static field initializers, whose textual order matters because four of the
 * default-settings builders read property fields through the getters.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
  {
  /// <summary>
  /// Has no instance state: every member is static, and the twenty-two static fields are filled by
  /// the type initializer before any of the twenty-two getters first returns.
  /// </summary>
  public class WebsiteLayoutFactory
    {
    #region Main Initialization

    /// <summary>
    /// For the website topic the full set numbers Name 1, Description 2, Domain 3, Home Page 4,
    /// Remarks 5, See Also 6 and User Defined 7. With forListing true, Remarks and See Also are
    /// skipped, so User Defined takes 5.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeWebsiteProperties(bool forListing)
      {
      // Keys come from each property's Id. The default-settings builders further down look entries
      // up by the enum name, so they find an entry only when its Id equals that name.
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      // One variable serves every block, but each block assigns a fresh WebsiteLayoutProperty
      // before setting fields, so no two dictionary entries share an object.
      WebsiteLayoutProperty property;
      // Post-increment gives the first entry 1 and each later entry one more. Entries skipped by
      // forListing never touch the counter, so the numbers stay gap-free in both variants.
      Int32 order = 1;

      // Name
      property = new WebsiteLayoutProperty();
      // The property type is what each later lookup and setting keys on. Name gets no CanEdit
      // assignment, so it keeps whatever a new WebsiteLayoutProperty starts with.
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Name;
      property.Caption = "Name";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      // Heading ids carry a topic prefix, so the same property type gets a distinct heading text
      // per topic. Compare PageNameHeading and ImageNameHeading below.
      property.HeadingTextId = "WebsiteNameHeading";
      // Each property type appears at most once in a dictionary, so the keys stay distinct as long
      // as Id follows the type.
      properties.Add(property.Id, property);

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      // Description, Remarks and User Defined are the only kinds any builder here marks editable,
      // and every builder marks them so.
      property.CanEdit = true;
      property.HeadingTextId = "WebsiteDescriptionHeading";
      properties.Add(property.Id, property);

      // Domain
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Domain;
      property.Caption = "Website Domain";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "WebsiteDomainHeading";
      properties.Add(property.Id, property);

      // HomePage
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.HomePage;
      property.Caption = "Home Page";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "WebsiteHomePageHeading";
      properties.Add(property.Id, property);

      // Skipped for listings. Because the counter is not bumped here, User Defined drops from 7 to
      // 5 when forListing is true.
      if (!forListing)
        {
        // Remarks
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Remarks;
        property.Caption = "Remarks";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.CanEdit = true;
        property.HeadingTextId = "WebsiteRemarksHeading";
        properties.Add(property.Id, property);

        // See Also
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.SeeAlso;
        property.Caption = "See Also Links";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.HeadingTextId = "WebsiteSeeAlsoHeading";
        properties.Add(property.Id, property);
        }

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// In the full page set, Name is 1 and User Defined is 18. The listing set, which the page
    /// summary nests, keeps eight entries: Name, Description, Page Title, Last Modified, Page Size,
    /// Author, Keywords and User Defined, numbered 1 to 8.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializePageProperties(bool forListing)
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Name
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Name;
      property.Caption = "Name";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PageNameHeading";
      properties.Add(property.Id, property);

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "PageDescriptionHeading";
      properties.Add(property.Id, property);

      // Title
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.PageTitle;
      property.Caption = "Page Title";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PageTitleHeading";
      properties.Add(property.Id, property);

      // First of two listing skips, holding eight entries from Screenshot through META tags.
      // Together with the two link lists further down, ten entries are dropped, so the listing
      // holds 18 minus 10, that is 8.
      if (!forListing)
        {
        // Screenshot
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Screenshot;
        property.Caption = "Screenshot";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageScreenshotHeading";
        properties.Add(property.Id, property);

        // Referenced By
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.ReferencedBy;
        property.Caption = "Referencing Pages";
        // Every Detail entry in the six main builders sits inside a forListing-false block. A
        // listing dictionary therefore holds only Required and Optional entries.
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageReferencedByHeading";
        // A Detail entry here carries exactly one nested Name sub-property with its own heading
        // id, added through AddProperty. The summary builders instead assign a whole dictionary to
        // Properties.
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageReferencedByNameHeading");
        properties.Add(property.Id, property);

        // Remarks
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Remarks;
        property.Caption = "Remarks";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.CanEdit = true;
        property.HeadingTextId = "PageRemarksHeading";
        properties.Add(property.Id, property);

        // Images
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Images;
        property.Caption = "Images";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageImagesHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageImagesNameHeading");
        properties.Add(property.Id, property);

        // Embedded Media
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.EmbeddedMedia;
        property.Caption = "Embedded Media";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageMediaHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageMediaNameHeading");
        properties.Add(property.Id, property);

        // Style Sheets
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.StyleSheets;
        property.Caption = "Style Sheets";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageStyleSheetsHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageStyleSheetsNameHeading");
        properties.Add(property.Id, property);

        // Scripts
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Scripts;
        property.Caption = "Scripts";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageScriptsHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageScriptsNameHeading");
        properties.Add(property.Id, property);

        // META tags
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.MetaTags;
        property.Caption = "META tags";
        // META tags is Required, not Detail, and gets no nested Name sub-property, unlike the list
        // entries before it.
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageMetaTagsHeading";
        properties.Add(property.Id, property);
        }

      // Last Modified Date
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.LastModified;
      property.Caption = "Last Modified";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PageLastModifiedHeading";
      properties.Add(property.Id, property);

      // Content length
      property = new WebsiteLayoutProperty();
      // The page's size entry uses the ContentLength type, while the other five main builders use
      // FileLength. A lookup for FileLength finds nothing in the page dictionary.
      property.WebsitePropertyType = WebsiteLayoutPropertyType.ContentLength;
      property.Caption = "Page Size";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PageFileLengthHeading";
      properties.Add(property.Id, property);

      // Author
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Author;
      property.Caption = "Author";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PageAuthorHeading";
      properties.Add(property.Id, property);

      // Keywords
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Keywords;
      property.Caption = "Keywords";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PageKeywordsHeading";
      properties.Add(property.Id, property);

      // Second listing skip. In the full set the two link lists get 16 and 17, after Keywords at
      // 15, and User Defined ends at 18.
      if (!forListing)
        {
        // Internal Links
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.InternalLinks;
        property.Caption = "Internal Links";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageInternalLinksHeading";
        // Same one-child pattern as the other Detail entries. Only the heading id differs, so the
        // nested Name column can be labelled per list.
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageInternalLinksNameHeading");
        properties.Add(property.Id, property);

        // External Links
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.ExternalLinks;
        property.Caption = "External Links";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "PageExternalLinksHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "PageExternalLinksNameHeading");
        properties.Add(property.Id, property);
        }

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// The full style sheet set numbers seven entries. The listing keeps Name, Description, Last
    /// Modified, File Length and User Defined as 1 to 5, and that is what the style sheet summary
    /// nests.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeStyleSheetProperties(bool forListing)
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Name
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Name;
      property.Caption = "Name";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "StyleSheetNameHeading";
      properties.Add(property.Id, property);

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "StyleSheetDescriptionHeading";
      properties.Add(property.Id, property);

      // Referenced By and Remarks sit between Description and the date. Dropping them moves Last
      // Modified from 5 to 3 and File Length from 6 to 4.
      if (!forListing)
        {
        // Referenced By
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.ReferencedBy;
        property.Caption = "Referencing Pages";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "StyleSheetReferencedByHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "StyleSheetReferencedByNameHeading");
        properties.Add(property.Id, property);

        // Remarks
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Remarks;
        property.Caption = "Remarks";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.CanEdit = true;
        property.HeadingTextId = "StyleSheetRemarksHeading";
        properties.Add(property.Id, property);
        }

      // Last Modified Date
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.LastModified;
      property.Caption = "Last Modified";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "StyleSheetLastModifiedHeading";
      properties.Add(property.Id, property);

      // File Length
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.FileLength;
      property.Caption = "File Length";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "StyleSheetFileLengthHeading";
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// The full image set has nine entries. The listing has six, because the two forListing blocks
    /// below remove three.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeImageProperties(bool forListing)
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Name
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Name;
      property.Caption = "Name";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ImageNameHeading";
      properties.Add(property.Id, property);

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "ImageDescriptionHeading";
      properties.Add(property.Id, property);

      // Only Thumbnail is skipped here. Image Type after it is numbered 4 in the full set and 3 in
      // the listing.
      if (!forListing)
        {
        // Thumbnail
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Thumbnail;
        property.Caption = "Thumbnail";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.HeadingTextId = "ImageThumbnailHeading";
        properties.Add(property.Id, property);
        }

      // Image Type
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.ImageType;
      property.Caption = "Type";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ImageTypeHeading";
      properties.Add(property.Id, property);

      // The second skip removes Referenced By (5) and Remarks (6). Last Modified then shifts from
      // 7 to 4 and User Defined from 9 to 6 in the listing.
      if (!forListing)
        {
        // Referenced By
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.ReferencedBy;
        property.Caption = "Referencing Pages";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "ImageReferencedByHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "ImageReferencedByNameHeading");
        properties.Add(property.Id, property);

        // Remarks
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Remarks;
        property.Caption = "Remarks";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.CanEdit = true;
        property.HeadingTextId = "ImageRemarksHeading";
        properties.Add(property.Id, property);
        }

      // Last Modified Date
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.LastModified;
      property.Caption = "Last Modified";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ImageLastModifiedHeading";
      properties.Add(property.Id, property);

      // File Length
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.FileLength;
      property.Caption = "File Length";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ImageFileLengthHeading";
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// The full embedded media set has eight entries: Name, Description, Media Type, Referenced By,
    /// Remarks, Last Modified, File Length and User Defined. The listing keeps six, numbered 1 to
    /// 6.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeEmbeddedMediaProperties(bool forListing)
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Name
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Name;
      property.Caption = "Name";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "MediaNameHeading";
      properties.Add(property.Id, property);

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "MediaDescriptionHeading";
      properties.Add(property.Id, property);

      // Type
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.MediaType;
      property.Caption = "Media Type";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "MediaTypeHeading";
      properties.Add(property.Id, property);

      // Dropping Referenced By (4) and Remarks (5) moves Last Modified from 6 to 4.
      if (!forListing)
        {
        // Referenced By
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.ReferencedBy;
        property.Caption = "Referencing Pages";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "MediaReferencedByHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "MediaReferencedByNameHeading");
        properties.Add(property.Id, property);

        // Remarks
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Remarks;
        property.Caption = "Remarks";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.CanEdit = true;
        property.HeadingTextId = "MediaRemarksHeading";
        properties.Add(property.Id, property);
        }

      // Last Modified Date
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.LastModified;
      property.Caption = "Last Modified";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "MediaLastModifiedHeading";
      properties.Add(property.Id, property);

      // File Length
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.FileLength;
      property.Caption = "File Length";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "MediaFileLengthHeading";
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// Same shape as the embedded media builder, with Scripting Language in third place. The full
    /// set has eight entries and the listing six.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeScriptProperties(bool forListing)
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Name
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Name;
      property.Caption = "Name";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ScriptNameHeading";
      properties.Add(property.Id, property);

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "ScriptDescriptionHeading";
      properties.Add(property.Id, property);

      // Language
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.ScriptLanguage;
      property.Caption = "Scripting Language";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ScriptLanguageHeading";
      properties.Add(property.Id, property);

      // For listings, Last Modified becomes 4 instead of 6 and User Defined 6 instead of 8.
      if (!forListing)
        {
        // Referenced By
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.ReferencedBy;
        property.Caption = "Referencing Pages";
        property.Display = LayoutPropertyDisplay.Detail;
        property.DefaultOrder = order++;
        property.HeadingTextId = "ScriptReferencedByHeading";
        property.AddProperty(WebsiteLayoutPropertyType.Name, "Name", "ScriptReferencedByNameHeading");
        properties.Add(property.Id, property);

        // Remarks
        property = new WebsiteLayoutProperty();
        property.WebsitePropertyType = WebsiteLayoutPropertyType.Remarks;
        property.Caption = "Remarks";
        property.Display = LayoutPropertyDisplay.Required;
        property.DefaultOrder = order++;
        property.CanEdit = true;
        property.HeadingTextId = "ScriptRemarksHeading";
        properties.Add(property.Id, property);
        }

      // Last Modified Date
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.LastModified;
      property.Caption = "Last Modified";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ScriptLastModifiedHeading";
      properties.Add(property.Id, property);

      // File Length
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.FileLength;
      property.Caption = "File Length";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ScriptFileLengthHeading";
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    #endregion Main Initialization

    #region Summary Initialization

    /// <summary>
    /// Three entries: Description 1, the page listing 2 and User Defined 3. Unlike the main
    /// builders, no entry is conditional.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializePageSummaryProperties()
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "PagesTopicDescription";
      properties.Add(property.Id, property);

      // Holds the nested columns of the page listing. It is Detail like the list entries in the
      // main builders, but it nests a full dictionary.
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Pages;
      property.Caption = "Page Listing";
      property.Display = LayoutPropertyDisplay.Detail;
      property.DefaultOrder = order++;
      property.HeadingTextId = "PagesTopicTitle";
      // Calls the builder afresh with forListing true, so the nested dictionary is a new set of
      // objects. It is separate from mPageLayoutProperties and lacks the ten detail-only page
      // entries.
      property.Properties = InitializePageProperties(true);
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// Mirrors the page summary: Description 1, a nested style sheet listing 2 and User Defined 3.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeStyleSheetSummaryProperties()
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "StyleSheetsTopicDescription";
      properties.Add(property.Id, property);

      // Style Sheets
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.StyleSheets;
      property.Caption = "Style Sheet Listing";
      property.Display = LayoutPropertyDisplay.Detail;
      property.DefaultOrder = order++;
      property.HeadingTextId = "StyleSheetsTopicTitle";
      // The nested listing holds five style sheet columns, Name through User Defined, built here
      // and not shared with mStyleSheetLayoutProperties.
      property.Properties = InitializeStyleSheetProperties(true);
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// Description 1, a nested image listing of six columns 2, and User Defined 3.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeImageSummaryProperties()
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "ImagesTopicDescription";
      properties.Add(property.Id, property);

      // Images
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Images;
      property.Caption = "Image Listing";
      property.Display = LayoutPropertyDisplay.Detail;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ImagesTopicTitle";
      // A fresh listing without Thumbnail, Referenced By or Remarks. Image Type stays in as column
      // 3.
      property.Properties = InitializeImageProperties(true);
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// Description 1, a nested embedded media listing of six columns 2, and User Defined 3.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeEmbeddedMediaSummaryProperties()
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "EmbeddedMediaTopicDescription";
      properties.Add(property.Id, property);

      // Media
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.EmbeddedMedia;
      property.Caption = "Embedded Media Listing";
      property.Display = LayoutPropertyDisplay.Detail;
      property.DefaultOrder = order++;
      property.HeadingTextId = "EmbeddedMediaTopicTitle";
      property.Properties = InitializeEmbeddedMediaProperties(true);
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    /// <summary>
    /// Description 1, a nested script listing of six columns 2, and User Defined 3. The listing
    /// keeps Scripting Language as column 3.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> InitializeScriptSummaryProperties()
      {
      OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
      WebsiteLayoutProperty property;
      Int32 order = 1;

      // Description
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Description;
      property.Caption = "Description";
      property.Display = LayoutPropertyDisplay.Required;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      property.HeadingTextId = "ScriptsTopicDescription";
      properties.Add(property.Id, property);

      // Scripts
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.Scripts;
      property.Caption = "Script Listing";
      property.Display = LayoutPropertyDisplay.Detail;
      property.DefaultOrder = order++;
      property.HeadingTextId = "ScriptsTopicTitle";
      property.Properties = InitializeScriptProperties(true);
      properties.Add(property.Id, property);

      // User-Defined
      property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = WebsiteLayoutPropertyType.UserDefined;
      property.Caption = "User Defined";
      property.Display = LayoutPropertyDisplay.Optional;
      property.DefaultOrder = order++;
      property.CanEdit = true;
      properties.Add(property.Id, property);

      return properties;
      }

    #endregion Summary Initialization

    #region Default Settings

    /// <summary>
    /// Website defaults are built straight from WebsiteLayoutSetting constructors, with no property
    /// lookup and no sort. The list order is exactly Description, Remarks, See Also as added, and
    /// Name, Domain and Home Page get no default setting.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultWebsiteSettings()
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      WebsiteLayoutSetting setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
      settings.Add(setting);

      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Remarks);
      settings.Add(setting);

      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.SeeAlso);
      settings.Add(setting);

      return settings;
      }

    /// <summary>
    /// Turns chosen properties into settings in sorted order. The array is copied into a new list
    /// first, so the caller's array is never reordered.
    /// </summary>
    private static List<LayoutSetting> CreateSettings(LayoutProperty[] defaultProperties)
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      LayoutSetting setting;
      List<LayoutProperty> sortedProperties = new List<LayoutProperty>();
      sortedProperties.AddRange(defaultProperties);
      // A Sort call with no comparer uses LayoutProperty's default comparison, which
      // LayoutProperty must supply or Sort throws InvalidOperationException. List.Sort is not
      // stable, so properties that compare equal may come out in either order.
      sortedProperties.Sort();

      foreach (LayoutProperty property in sortedProperties)
        {
        // Each property builds its own setting and is given the list made so far, before its own
        // setting is added. It therefore sees only the settings that sorted ahead of it.
        setting = property.CreateSetting(settings);
        settings.Add(setting);
        }

      return settings;
      }

    /// <summary>
    /// To add a new default setting, follow these steps:
    /// 1. Expand the array allocations below by 1, then add the property in the correct spot.
    /// 2. Create the new setting and add it to the list.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultPageSettings()
      {
      // Reads the full page dictionary through the getter during type initialization. This works
      // only because mPageLayoutProperties is declared, and so assigned, earlier than
      // mDefaultPageSettings.
      OrderedDictionary<string, LayoutProperty> properties = GetPageLayoutProperties();

      // Fifteen picks by enum name, which is every full-set page entry except Name, Referenced By
      // and User Defined. Several keys, such as Screenshot and the link lists, exist only in the
      // full set, not in the listing variant.
      LayoutProperty[] defaultProperties = new LayoutProperty[]
        {
        properties[WebsiteLayoutPropertyType.Description.ToString()],
        properties[WebsiteLayoutPropertyType.PageTitle.ToString()],
        properties[WebsiteLayoutPropertyType.Screenshot.ToString()],
        properties[WebsiteLayoutPropertyType.Remarks.ToString()],
        properties[WebsiteLayoutPropertyType.LastModified.ToString()],
        properties[WebsiteLayoutPropertyType.ContentLength.ToString()],
        properties[WebsiteLayoutPropertyType.Author.ToString()],
        properties[WebsiteLayoutPropertyType.Keywords.ToString()],
        properties[WebsiteLayoutPropertyType.InternalLinks.ToString()],
        properties[WebsiteLayoutPropertyType.ExternalLinks.ToString()],
        properties[WebsiteLayoutPropertyType.Images.ToString()],
        properties[WebsiteLayoutPropertyType.EmbeddedMedia.ToString()],
        properties[WebsiteLayoutPropertyType.StyleSheets.ToString()],
        properties[WebsiteLayoutPropertyType.Scripts.ToString()],
        properties[WebsiteLayoutPropertyType.MetaTags.ToString()]
        };
      // This array's order differs from DefaultOrder: Last Modified is fifth here but numbered 12
      // in the dictionary. The final setting order therefore comes from the sort in
      // CreateSettings, not from this list.
      return CreateSettings(defaultProperties);
      }

    private static List<LayoutSetting> InitializeDefaultStyleSheetSettings()
      {
      // Needs mStyleSheetLayoutProperties to be assigned already, which its earlier declaration
      // guarantees.
      OrderedDictionary<string, LayoutProperty> properties = GetStyleSheetLayoutProperties();

      // Four picks: every full style sheet entry except Name, Referenced By and User Defined. The
      // same three are left out by every builder that goes through CreateSettings.
      LayoutProperty[] defaultProperties = new LayoutProperty[]
        {
        properties[WebsiteLayoutPropertyType.Description.ToString()],
        properties[WebsiteLayoutPropertyType.Remarks.ToString()],
        properties[WebsiteLayoutPropertyType.LastModified.ToString()],
        properties[WebsiteLayoutPropertyType.FileLength.ToString()]
        };
      return CreateSettings(defaultProperties);
      }

    private static List<LayoutSetting> InitializeDefaultImageSettings()
      {
      // Needs mImageLayoutProperties assigned first; the field order below provides that.
      OrderedDictionary<string, LayoutProperty> properties = GetImageLayoutProperties();

      // Six of the nine image entries. Thumbnail and Remarks are only in the full set, so this
      // must read the full dictionary.
      LayoutProperty[] defaultProperties = new LayoutProperty[]
        {
        properties[WebsiteLayoutPropertyType.Description.ToString()],
        properties[WebsiteLayoutPropertyType.Thumbnail.ToString()],
        properties[WebsiteLayoutPropertyType.ImageType.ToString()],
        properties[WebsiteLayoutPropertyType.Remarks.ToString()],
        properties[WebsiteLayoutPropertyType.LastModified.ToString()],
        properties[WebsiteLayoutPropertyType.FileLength.ToString()]
        };
      return CreateSettings(defaultProperties);
      }

    private static List<LayoutSetting> InitializeDefaultEmbeddedMediaSettings()
      {
      // Reads the full embedded media dictionary, which is assigned before this runs.
      OrderedDictionary<string, LayoutProperty> properties = GetEmbeddedMediaLayoutProperties();

      // Five of the eight embedded media entries, leaving out Name, Referenced By and User
      // Defined.
      LayoutProperty[] defaultProperties = new LayoutProperty[]
        {
        properties[WebsiteLayoutPropertyType.Description.ToString()],
        properties[WebsiteLayoutPropertyType.MediaType.ToString()],
        properties[WebsiteLayoutPropertyType.Remarks.ToString()],
        properties[WebsiteLayoutPropertyType.LastModified.ToString()],
        properties[WebsiteLayoutPropertyType.FileLength.ToString()]
        };
      return CreateSettings(defaultProperties);
      }

    private static List<LayoutSetting> InitializeDefaultScriptSettings()
      {
      // Reads the full script dictionary, which is assigned before this runs.
      OrderedDictionary<string, LayoutProperty> properties = GetScriptLayoutProperties();

      // Five of the eight script entries. Scripting Language is the only one specific to scripts.
      LayoutProperty[] defaultProperties = new LayoutProperty[]
        {
        properties[WebsiteLayoutPropertyType.Description.ToString()],
        properties[WebsiteLayoutPropertyType.ScriptLanguage.ToString()],
        properties[WebsiteLayoutPropertyType.Remarks.ToString()],
        properties[WebsiteLayoutPropertyType.LastModified.ToString()],
        properties[WebsiteLayoutPropertyType.FileLength.ToString()]
        };
      return CreateSettings(defaultProperties);
      }

    /// <summary>
    /// Two top-level settings, Description then Pages, built directly without a sort.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultPageSummarySettings()
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      WebsiteLayoutSetting setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
      settings.Add(setting);

      // The Pages setting gets child settings for Name and Description. Both types are present in
      // the nested listing dictionary built by InitializePageProperties(true).
      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Pages);
      // The two numbers, 35 and 65, add up to 100, and the same pair appears in all five summary
      // default builders.
      setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
      setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
      settings.Add(setting);

      return settings;
      }

    /// <summary>
    /// Same pattern as the page summary defaults: Description, then a style sheet listing with Name
    /// and Description children.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultStyleSheetSummarySettings()
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      WebsiteLayoutSetting setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
      settings.Add(setting);

      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.StyleSheets);
      setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
      setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
      settings.Add(setting);

      return settings;
      }

    /// <summary>
    /// Same pattern: Description, then an image listing with Name and Description children, both
    /// present in the six-column image listing.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultImageSummarySettings()
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      WebsiteLayoutSetting setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
      settings.Add(setting);

      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Images);
      setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
      setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
      settings.Add(setting);

      return settings;
      }

    /// <summary>
    /// Same pattern for embedded media, with the child settings matching the listing's Name and
    /// Description columns.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultEmbeddedMediaSummarySettings()
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      WebsiteLayoutSetting setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
      settings.Add(setting);

      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.EmbeddedMedia);
      setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
      setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
      settings.Add(setting);

      return settings;
      }

    /// <summary>
    /// Same pattern for scripts. Scripting Language is in the listing but gets no default child
    /// setting.
    /// </summary>
    private static List<LayoutSetting> InitializeDefaultScriptSummarySettings()
      {
      List<LayoutSetting> settings = new List<LayoutSetting>();
      WebsiteLayoutSetting setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Description);
      settings.Add(setting);

      setting = new WebsiteLayoutSetting(WebsiteLayoutPropertyType.Scripts);
      setting.AddSetting(WebsiteLayoutPropertyType.Name, 35);
      setting.AddSetting(WebsiteLayoutPropertyType.Description, 65);
      settings.Add(setting);

      return settings;
      }

    #endregion Default Settings

    #region Static Getters

    /// <summary>
    /// Each of the following methods just returns the data structure
    /// created during initialization. There is a separate method because there is a 
    /// general policy of protecting member variables by making them private and allowing
    /// access through a get method. By doing so, the insulation from change which
    /// results provides flexibility and also because it more easily allows the enforcement
    /// of read-only policies and lessens risks from inadvertent assignment.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetWebsiteLayoutProperties()
      { return mWebsiteLayoutProperties; }
    /// <summary>
    /// Also read by InitializeDefaultPageSettings during type initialization. At that moment it
    /// returns whatever mPageLayoutProperties holds, which the field order keeps non-null.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetPageLayoutProperties()
      { return mPageLayoutProperties; }
    /// <summary>
    /// Read during initialization by InitializeDefaultStyleSheetSettings as well as by outside
    /// callers.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetStyleSheetLayoutProperties()
      { return mStyleSheetLayoutProperties; }
    /// <summary>
    /// Read during initialization by InitializeDefaultImageSettings. It returns the full nine-entry
    /// set.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetImageLayoutProperties()
      { return mImageLayoutProperties; }
    /// <summary>
    /// Read during initialization by InitializeDefaultEmbeddedMediaSettings.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetEmbeddedMediaLayoutProperties()
      { return mEmbeddedMediaLayoutProperties; }
    /// <summary>
    /// Read during initialization by InitializeDefaultScriptSettings.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetScriptLayoutProperties()
      { return mScriptLayoutProperties; }

    /// <summary>
    /// Summary dictionaries are only handed out. No builder in this class reads them back.
    /// </summary>
    public static OrderedDictionary<string, LayoutProperty> GetPageSummaryLayoutProperties()
      { return mPageSummaryLayoutProperties; }
    public static OrderedDictionary<string, LayoutProperty> GetStyleSheetSummaryLayoutProperties()
      { return mStyleSheetSummaryLayoutProperties; }
    public static OrderedDictionary<string, LayoutProperty> GetImageSummaryLayoutProperties()
      { return mImageSummaryLayoutProperties; }
    public static OrderedDictionary<string, LayoutProperty> GetEmbeddedMediaSummaryLayoutProperties()
      { return mEmbeddedMediaSummaryLayoutProperties; }
    public static OrderedDictionary<string, LayoutProperty> GetScriptSummaryLayoutProperties()
      { return mScriptSummaryLayoutProperties; }

    /// <summary>
    /// Returns the shared list itself, not a copy, so an edit made through it is seen by every
    /// later caller.
    /// </summary>
    public static List<LayoutSetting> GetDefaultWebsiteSettings()
      { return mDefaultWebsiteSettings; }
    /// <summary>
    /// Same shared instance on every call; its order is the one CreateSettings sorted into.
    /// </summary>
    public static List<LayoutSetting> GetDefaultPageSettings()
      { return mDefaultPageSettings; }
    public static List<LayoutSetting> GetDefaultStyleSheetSettings()
      { return mDefaultStyleSheetSettings; }
    public static List<LayoutSetting> GetDefaultImageSettings()
      { return mDefaultImageSettings; }
    public static List<LayoutSetting> GetDefaultEmbeddedMediaSettings()
      { return mDefaultEmbeddedMediaSettings; }
    public static List<LayoutSetting> GetDefaultScriptSettings()
      { return mDefaultScriptSettings; }

    /// <summary>
    /// The summary default lists are also shared instances, each holding two top-level settings.
    /// </summary>
    public static List<LayoutSetting> GetDefaultPageSummarySettings()
      { return mDefaultPageSummarySettings; }
    public static List<LayoutSetting> GetDefaultStyleSheetSummarySettings()
      { return mDefaultStyleSheetSummarySettings; }
    public static List<LayoutSetting> GetDefaultImageSummarySettings()
      { return mDefaultImageSummarySettings; }
    public static List<LayoutSetting> GetDefaultEmbeddedMediaSummarySettings()
      { return mDefaultEmbeddedMediaSummarySettings; }
    public static List<LayoutSetting> GetDefaultScriptSummarySettings()
      { return mDefaultScriptSummarySettings; }

    #endregion Static Getters

    #region Class Member Variables

    // These are static so that they are created only
    // once during the life of the application no matter
    // how many websites are loaded or created.

    // Properties used to create topic pages
    private static OrderedDictionary<string, LayoutProperty> mWebsiteLayoutProperties = InitializeWebsiteProperties(false);
    /// <summary>
    /// Static initializers run top to bottom, so this is assigned before mDefaultPageSettings reads
    /// it through GetPageLayoutProperties. Declaring the settings fields above the property fields
    /// would make those getters return null mid-initialization.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> mPageLayoutProperties = InitializePageProperties(false);
    /// <summary>
    /// Must stay above mDefaultStyleSheetSettings, which reads it through the getter.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> mStyleSheetLayoutProperties = InitializeStyleSheetProperties(false);
    /// <summary>
    /// Must stay above mDefaultImageSettings for the same reason.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> mImageLayoutProperties = InitializeImageProperties(false);
    private static OrderedDictionary<string, LayoutProperty> mEmbeddedMediaLayoutProperties = InitializeEmbeddedMediaProperties(false);
    private static OrderedDictionary<string, LayoutProperty> mScriptLayoutProperties = InitializeScriptProperties(false);

    /// <summary>
    /// The summary dictionaries call the listing builders themselves and read no other field, so
    /// their position among the initializers does not matter.
    /// </summary>
    private static OrderedDictionary<string, LayoutProperty> mPageSummaryLayoutProperties = InitializePageSummaryProperties();
    private static OrderedDictionary<string, LayoutProperty> mStyleSheetSummaryLayoutProperties = InitializeStyleSheetSummaryProperties();
    private static OrderedDictionary<string, LayoutProperty> mImageSummaryLayoutProperties = InitializeImageSummaryProperties();
    private static OrderedDictionary<string, LayoutProperty> mEmbeddedMediaSummaryLayoutProperties = InitializeEmbeddedMediaSummaryProperties();
    private static OrderedDictionary<string, LayoutProperty> mScriptSummaryLayoutProperties = InitializeScriptSummaryProperties();

    // Default setting items
    private static List<LayoutSetting> mDefaultWebsiteSettings = InitializeDefaultWebsiteSettings();
    /// <summary>
    /// Depends on mPageLayoutProperties being set. Any exception thrown by an initializer surfaces
    /// as a TypeInitializationException on first use of the class and leaves the type unusable.
    /// </summary>
    private static List<LayoutSetting> mDefaultPageSettings = InitializeDefaultPageSettings();
    /// <summary>
    /// Depends on mStyleSheetLayoutProperties, declared above.
    /// </summary>
    private static List<LayoutSetting> mDefaultStyleSheetSettings = InitializeDefaultStyleSheetSettings();
    /// <summary>
    /// Depends on mImageLayoutProperties, declared above.
    /// </summary>
    private static List<LayoutSetting> mDefaultImageSettings = InitializeDefaultImageSettings();
    /// <summary>
    /// Depends on mEmbeddedMediaLayoutProperties, declared above.
    /// </summary>
    private static List<LayoutSetting> mDefaultEmbeddedMediaSettings = InitializeDefaultEmbeddedMediaSettings();
    /// <summary>
    /// Depends on mScriptLayoutProperties, declared above.
    /// </summary>
    private static List<LayoutSetting> mDefaultScriptSettings = InitializeDefaultScriptSettings();

    /// <summary>
    /// The summary defaults are built from property types alone and read no field, so they could
    /// sit anywhere in this list.
    /// </summary>
    private static List<LayoutSetting> mDefaultPageSummarySettings = InitializeDefaultPageSummarySettings();
    private static List<LayoutSetting> mDefaultStyleSheetSummarySettings = InitializeDefaultStyleSheetSummarySettings();
    private static List<LayoutSetting> mDefaultImageSummarySettings = InitializeDefaultImageSummarySettings();
    private static List<LayoutSetting> mDefaultEmbeddedMediaSummarySettings = InitializeDefaultEmbeddedMediaSummarySettings();
    private static List<LayoutSetting> mDefaultScriptSummarySettings = InitializeDefaultScriptSummarySettings();

    #endregion Class Member Variables
    }
  }
