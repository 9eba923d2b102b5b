/*
 * A describable website image record holding URL, size, type, thumbnail and DocBook description
 * data, with a helper that indexes a list by name and an ordering by name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Website
{
  /// <summary>
  /// Equality of names matters here: ListToDictionary rejects duplicates and CompareTo rejects null
  /// names.
  /// </summary>
  public class WebsiteImage : Common.IDescribable, System.IComparable
  {
    #region Variables

    private string mName;
    private string mTitle;
    private Common.DocBookFragment mDescription;
    private Common.DocBookFragment mRemarks;
    private string mLastModified;
    private bool mExclude;
    private string mContentType;
    private string mImageType;
    private int mHeight;
    private int mWidth;
    private string mThumbnailId;
    private long mFileLength = 0;
    /// <summary>
    /// Starts false; when set to true, the image is flagged as not available.
    /// </summary>
    private bool mNotAvailable = false;
    private string mUrl;
    private Common.DocBookFragmentMap mUserDefinedComments;

    #endregion

    #region PublicProperties

    public string Url
    {
      get { return mUrl; }
      set { mUrl = value; }
    }

    public bool NotAvailable
    {
      get { return mNotAvailable; }
      set { mNotAvailable = value; }
    }

    public long FileLength
    {
      get { return mFileLength; }
      set { mFileLength = value; }
    }

    public string LastModified
    {
      get { return mLastModified; }
      set { mLastModified = value; }
    }

    public string Name
    {
      get { return mName; }
      set { mName = value; }
    }

    /// <summary>
    /// Same value as Name.
    /// </summary>
    public string GlobalName
    {
      get { return Name; }
    }

    /// <summary>
    /// Marked XmlIgnore; it mirrors mName for sorting.
    /// </summary>
    [XmlIgnore]
    public string SortName
    {
      get { return mName; }
    }

    public Common.DocBookFragment Description
    {
      get { return mDescription; }
      set { mDescription = value; }
    }

    public Common.DocBookFragment Remarks
    {
      get { return mRemarks; }
      set { mRemarks = value; }
    }

    /// <summary>
    /// XmlIgnore means a title set here is not written by XmlSerializer; when unset, a title is
    /// built from "Images" and Name.
    /// </summary>
    [XmlIgnore]
    public string Title
    {
      get
      {
        if (mTitle == null) { return Common.Content.FormatItemTitle("Images", Name); }
        return mTitle;
      }
      set
      {
        mTitle = value;
      }
    }

    [XmlIgnore]
    public bool Exclude
    {
      get { return mExclude; }
      set { mExclude = value; }
    }

    public string ContentType
    {
      get { return mContentType; }
      set { mContentType = value; }
    }

    public string ImageType
    {
      get { return mImageType; }
      set { mImageType = value; }
    }

    public int Height
    {
      get { return mHeight; }
      set { mHeight = value; }
    }
    
    public int Width
    {
      get { return mWidth; }
      set { mWidth = value; }
    }
    
    public string ThumbnailId
    {
      get { return mThumbnailId; }
      set { mThumbnailId = value; }
    }

    public Common.DocBookFragmentMap UserDefinedComments
    {
      get { return mUserDefinedComments; }
      set { mUserDefinedComments = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Description and Remarks start as DocBookFragment.Empty rather than null.
    /// </summary>
    public WebsiteImage()
    {
      // Make sure the DocBook objects are initialized.
      mDescription = Common.DocBookFragment.Empty;
      mRemarks = Common.DocBookFragment.Empty;
    }
    #endregion

    #region PublicMethods
    
    /// <summary>
    /// Keys are image names; the first repeated name throws InvalidOperationException, and an empty
    /// list gives an empty dictionary.
    /// </summary>
    public static Dictionary<string, WebsiteImage> ListToDictionary(List<WebsiteImage>  images)
    {
      if (images == null) { throw new System.ArgumentNullException("images"); }

      Dictionary<string, WebsiteImage> result = new Dictionary<string, WebsiteImage>();

      foreach (WebsiteImage image in images)
      {
        if (result.ContainsKey(image.Name) == false)
        {
          result.Add(image.Name, image);
        }
        else
        {
          throw new System.InvalidOperationException(string.Format("Attempted to add more than one image with the same name, '{0}', to the collection.", image.Name));
        }
      }

      return result;
    }

    #endregion

    #region IComparable Members

    /// <summary>
    /// Throws for null, for non-WebsiteImage objects and for unnamed images; otherwise orders by
    /// name with string.CompareTo, which is culture-sensitive.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null) { throw new System.ArgumentNullException("obj"); }
      WebsiteImage other = obj as WebsiteImage;
      
      if (other == null) { throw new System.ArgumentException("Must be of type WebsiteImage.", "obj"); }

      if (this.Name == null || other.Name == null) { throw new System.InvalidOperationException("Cannot compare unnamed objects."); }

      return this.SortName.CompareTo(other.SortName);
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares Description, Remarks and UserDefinedComments
    /// objects with the original.
    /// </summary>
    public Common.IDescribable Clone()
    {
      return this.MemberwiseClone() as Common.IDescribable;
    }

    #endregion
  }
}
