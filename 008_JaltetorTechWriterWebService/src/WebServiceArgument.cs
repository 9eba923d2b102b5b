/*
 * Describes one web service argument for documentation: its name, type, schema element, occurrence
 * bounds, nillability, direction and description. Properties marked XmlIgnore are left out when
 * XmlSerializer writes it. Title falls back to a heading built from direction and name. CompareTo
 * orders arguments by name, ListToDictionary indexes a list by name, and Clone makes a shallow
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.WebService
{
  public class WebServiceArgument : IDescribable, IComparable
  {
    #region Member Variables

    private string mName;
    private DocBookFragment mDescription;
    private string mType;
    private bool mExclude;
    private string mTitle;
    private ParameterDirection mDirection;
    private string mElement;
    private int mMinOccurs;
    private int mMaxOccurs;
    private bool mIsNillable;
    private string mPartName;
    private bool mIsDocumentArgument;
    private DocBookFragmentMap mUserDefinedComments;

    #endregion

    #region Constructors

    public WebServiceArgument()
    {
      // The description starts as DocBookFragment.Empty rather than null, so readers of
      // Description get a value before one is assigned.
      mDescription = DocBookFragment.Empty;
      // Both bounds start at 1, meaning exactly one required occurrence until set otherwise.
      mMaxOccurs = mMinOccurs = 1;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the argument name.
    /// </summary>
    public string Name
    {
      get { return mName; }
      set { mName = value; }
    }

    public string GlobalName
    {
      get { return Name; }
    }

    public string PartName
    {
      get { return null; }
      set { }
    }

    public string LocalName
    {
      get 
      {
        // The schema element name takes priority; Name is used only when no Element is set.
        if (mElement != null)
          return SchemaSource.GetLocalName(mElement);
        return SchemaSource.GetLocalName(Name);
      }
    }

    /// <summary>
    /// Gets or sets the argument description.
    /// </summary>
    public DocBookFragment Description
    {
      get { return mDescription; }
      set { mDescription = value; }
    }

    /// <summary>
    /// Gets or sets the argument data type name.
    /// </summary>
    public string Type
    {
      get { return mType; }
      set { mType = value; }
    }

    /// <summary>
        /// Input or.Output argument direction.
    /// </summary>
    public ParameterDirection Direction
    {
      get { return mDirection; }
      set { mDirection = value; }
    }

    /// <summary>
    /// Indicates whether a direction was specified.
    /// </summary>
    public bool DirectionSpecified
    {
      // XmlSerializer treats a bool property named DirectionSpecified as the switch for writing
      // Direction, and default(ParameterDirection) is 0, which here stands for no direction given.
      get { return (mDirection != default(ParameterDirection)); }
      // Assigning true has no effect; only false resets the direction to unset.
      set { if (value == false) mDirection = default(ParameterDirection); }
    }

    public string Element
    {
      get { return mElement; }
      set { mElement = value; }
    }

    /// <summary>
    /// Minimum instances required.  Normally set to 1.
    /// </summary>
    public int MinOccurs
    {
      get { return mMinOccurs; }
      set { mMinOccurs = value; }
    }

    /// <summary>
    /// Maximum instances required.  Normally set to 1.
    /// </summary>
    public int MaxOccurs
    {
      get { return mMaxOccurs; }
      set { mMaxOccurs = value; }
    }

    public bool IsNillable
    {
      get { return mIsNillable; }
      set { mIsNillable = value; }
    }

    public bool IsDocumentArgument
    {
      get { return mIsDocumentArgument; }
      set { mIsDocumentArgument = value; }
    }
    /// <summary>
    /// Get argument title.
    /// </summary>
    [XmlIgnoreAttribute]
    public string Title
    {
      get 
      {
        // With no explicit title, Output arguments are filed under Method Return Values and every
        // other direction, including unset, under Method Parameters.
        if (mTitle == null)
        {
          switch (mDirection)
          {
            case ParameterDirection.Output:
              return Content.FormatItemTitle("Method Return Values", Name);
            default:
              return Content.FormatItemTitle("Method Parameters", Name);
          }
        }
        return mTitle;
      }
      set 
      {
        // Assigning null brings back the generated title.
        mTitle = value;
      }
    }

    /// <summary>
    /// Exclude this argument from documentation.  Do not serialize.
    /// </summary>
    [XmlIgnoreAttribute]
    public bool Exclude
    {
      get { return mExclude; }
      set { mExclude = value; }
    }

    /// <summary>
    /// Sort key to use when sorting argument lists.
    /// </summary>
    [XmlIgnoreAttribute]
    public string SortName
    {
      get { return mName; }
    }

    public DocBookFragmentMap UserDefinedComments
    {
      get { return mUserDefinedComments; }
      set { mUserDefinedComments = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// When names repeat, the first item wins: a list a1, b, a2 gives a to a1 and b to b. An item
    /// with a null Name makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public static Dictionary<string, WebServiceArgument> ListToDictionary(List<WebServiceArgument> arguments)
    {
      Dictionary<string, WebServiceArgument> dictionary = new Dictionary<string, WebServiceArgument>();
      foreach (WebServiceArgument item in arguments)
      {
        if (!dictionary.ContainsKey(item.Name))
          dictionary.Add(item.Name, item);
      }
      return dictionary;
    }

    #endregion

    #region IComparable Methods

    public int CompareTo(object obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");

      WebServiceArgument s = obj as WebServiceArgument;
      if (s == null)
        throw new ArgumentException("Must be of type WebServiceArgument.", "obj");

      // Unnamed arguments throw here instead of being sorted to one end.
      if (Name == null || s.Name == null)
        throw new InvalidOperationException("Cannot compare unnamed objects.");

      // string.CompareTo uses the current culture, so the order can differ between cultures.
      return SortName.CompareTo(s.SortName);
    }

    #endregion

    #region IDescribable Methods

    public IDescribable Clone()
    {
      // MemberwiseClone copies the fields one by one, so any field holding a reference type is
      // shared between the copy and the original.
      return this.MemberwiseClone() as IDescribable;
    }

    #endregion
  }
}
