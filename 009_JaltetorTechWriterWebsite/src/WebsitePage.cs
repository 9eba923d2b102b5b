/*
 * Holds one crawled page's metadata, its annotation text and the references it makes, split by
 * kind into links, images, style sheets, media and scripts. The XmlIgnore members are computed or
 * set at run time and are not saved with the rest. Pages sort by Name, and Clone is shallow, so a
 * clone shares its lists and fragments with the original.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
  /// <summary>
  /// A crawled web page, with the references it makes to other pages, images, style sheets,
  /// scripts and media. Same shape as WebsiteImage and WebsiteStyleSheet.
  /// </summary>
  public class WebsitePage : IDescribable, IComparable
  {
    /// <summary>
    /// Set title. While it is null, Title falls back to the formatted Pages item title for Name,
    /// and setting null restores that fallback.
    /// </summary>
    private string mTitle;

    public string Name { get; set; }
    public string Url { get; set; }
    public bool NotAvailable { get; set; }
    public string LastModified { get; set; }
    public long ContentLength { get; set; }
    public string PageTitle { get; set; }
    public int Depth { get; set; }
    public string Keywords { get; set; }
    public string Author { get; set; }
    public string ScreenshotId { get; set; }
    public List<string> MetaTags { get; set; }
    public DocBookFragment Description { get; set; }
    public DocBookFragment Remarks { get; set; }
    public DocBookFragmentMap UserDefinedComments { get; set; }
    public List<WebsiteReference> Links { get; set; }
    public List<WebsiteReference> Images { get; set; }
    public List<WebsiteReference> StyleSheets { get; set; }
    public List<WebsiteReference> Media { get; set; }
    public List<WebsiteReference> Scripts { get; set; }

    [XmlIgnore]
    public bool Exclude { get; set; }

    [XmlIgnore]
    public string GlobalName
    {
      get { return Name; }
    }

    [XmlIgnore]
    public string Title
    {
      get { return mTitle == null ? Content.FormatItemTitle("Pages", Name) : mTitle; }
      set { mTitle = value; }
    }

    /// <summary>
    /// Links to pages of the same site, in Links order.
    /// </summary>
    [XmlIgnore]
    public List<WebsiteReference> InternalLinks
    {
      // FindAll builds a new list on each read, so adding to the result does not change Links.
      // Together with ExternalLinks it splits Links by the External flag.
      get { return Links.FindAll(delegate(WebsiteReference link) { return !link.External; }); }
    }

    [XmlIgnore]
    public List<WebsiteReference> ExternalLinks
    {
      get { return Links.FindAll(delegate(WebsiteReference link) { return link.External; }); }
    }

    public WebsitePage()
    {
      // GenericSource reads Links even for pages it never crawled.
      Description = DocBookFragment.Empty;
      Remarks = DocBookFragment.Empty;
      MetaTags = new List<string>();
      Links = new List<WebsiteReference>();
      Images = new List<WebsiteReference>();
      StyleSheets = new List<WebsiteReference>();
      Media = new List<WebsiteReference>();
      Scripts = new List<WebsiteReference>();
    }

    /// <summary>
    /// Ordering is by Name alone, through string.CompareTo, which compares using the current
    /// culture. An argument that is not a WebsitePage, null included, raises ArgumentException.
    /// </summary>
    public int CompareTo(object obj)
    {
      WebsitePage other = obj as WebsitePage;
      if (other == null) { throw new ArgumentException("Must be of type WebsitePage.", "obj"); }
      return Name.CompareTo(other.Name);
    }

    public IDescribable Clone()
    {
      // MemberwiseClone copies field by field, so the clone's Links, MetaTags and other lists are
      // the same list objects as the original's.
      return MemberwiseClone() as IDescribable;
    }
  }
}
