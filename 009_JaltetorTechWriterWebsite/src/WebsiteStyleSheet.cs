/*
 * A describable style sheet record holding URL, length, modified time and DocBook description
 * data, with a helper that indexes a list by name and an ordering that compares names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Website
{
  /// <summary>
  /// Names act as identity: ListToDictionary refuses two sheets with one name and CompareTo refuses
  /// sheets without one.
  /// </summary>
  public class WebsiteStyleSheet : Common.IDescribable, System.IComparable
  {
    #region Variables

    private string mName;
    private string mTitle;
    private Common.DocBookFragment mDescription;
    private Common.DocBookFragment mRemarks;
    private string mLastModified;
    private bool mExclude;
    private long mFileLength = 0;
    /// <summary>
    /// Starts false; when set to true, the style sheet is flagged as not available.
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
    /// Returns Name unchanged.
    /// </summary>
    public string GlobalName
    {
      get { return Name; }
    }

    /// <summary>
    /// XmlIgnore keeps this copy of the name out of serialized output.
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
    /// Falls back to a title formatted from "Style Sheets" and Name whenever none was set; a set
    /// title is not serialized.
    /// </summary>
    [XmlIgnore]
    public string Title
    {
      get
      {
        if (mTitle == null) { return Common.Content.FormatItemTitle("Style Sheets", Name); }
        return mTitle;
      }
      set
      {
        mTitle = value;
      }
    }

    /// <summary>
    /// XmlIgnore means the exclusion flag is not serialized with the rest of the sheet.
    /// </summary>
    [XmlIgnore]
    public bool Exclude
    {
      get { return mExclude; }
      set { mExclude = value; }
    }

    public Common.DocBookFragmentMap UserDefinedComments
    {
      get { return mUserDefinedComments; }
      set { mUserDefinedComments = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The DocBook fields start as DocBookFragment.Empty rather than null.
    /// </summary>
    public WebsiteStyleSheet()
    {
      // Make sure the DocBook objects are initialized.
      mDescription = Common.DocBookFragment.Empty;
      mRemarks = Common.DocBookFragment.Empty;
    }
    #endregion

    #region PublicMethods

    /// <summary>
    /// Builds a name-keyed map in list order; a repeated name throws InvalidOperationException
    /// naming it, and a null list throws ArgumentNullException.
    /// </summary>
    public static Dictionary<string, WebsiteStyleSheet> ListToDictionary(List<WebsiteStyleSheet> styleSheets)
    {
      if (styleSheets == null) { throw new System.ArgumentNullException("styleSheets"); }

      Dictionary<string, WebsiteStyleSheet> result = new Dictionary<string, WebsiteStyleSheet>();

      foreach (WebsiteStyleSheet styleSheet in styleSheets)
      {
        if (result.ContainsKey(styleSheet.Name) == false)
        {
          result.Add(styleSheet.Name, styleSheet);
        }
        else
        {
          throw new System.InvalidOperationException(string.Format("Attempted to add more than one style sheet with the same name, '{0}', to the collection.", styleSheet.Name));
        }
      }

      return result;
    }

    #endregion

    #region IComparable Members

    /// <summary>
    /// Rejects null, non-WebsiteStyleSheet arguments and unnamed sheets before comparing names with
    /// culture-sensitive string.CompareTo.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null) { throw new System.ArgumentNullException("obj"); }
      WebsiteStyleSheet other = obj as WebsiteStyleSheet;
      
      if (other == null) { throw new System.ArgumentException("Must be of type WebsiteStyleSheet.", "obj"); }

      if (this.Name == null || other.Name == null) { throw new System.InvalidOperationException("Cannot compare unnamed objects."); }

      return this.SortName.CompareTo(other.SortName);
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// The copy is shallow: DocBook fragments and the comment map are shared, not duplicated.
    /// </summary>
    public Common.IDescribable Clone()
    {
      return this.MemberwiseClone() as Common.IDescribable;
    }

    #endregion
  }
}
