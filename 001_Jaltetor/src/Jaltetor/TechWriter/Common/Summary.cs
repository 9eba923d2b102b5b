/*
 * Describable item that groups a list of other describable items under a title and name, with an
 * optional DocBook description and item type.
 */
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
  public class Summary : IDescribable
  {
    private DocBookFragment mDescription;
    private string mTitle;
    private string mName;
    private List<IDescribable> mItems;
    private string mItemType;
    private DocBookFragmentMap mUserDefinedComments;

    /// <summary>
    /// ItemType is only set through this overload or the property; the other constructor leaves it
    /// null.
    /// </summary>
    public Summary(string title, string name, List<IDescribable> items, string itemType)
      : this(null, title, name, items)
    {
      mItemType = itemType;
    }

    public Summary(string description, string title, string name, List<IDescribable> items)
    {
      // A null description becomes the shared empty fragment, so Description is never null right
      // after construction.
      if (description == null)
        mDescription = DocBookFragment.Empty;
      else
        mDescription = new DocBookFragment(description);

      mTitle = title;
      mName = name;
      mItems = items;
    }

    public DocBookFragment Description
    {
      get { return mDescription; }
      set { mDescription = value; }
    }

    public string Title
    {
      get { return mTitle; }
      set { mTitle = value; }
    }

    public List<IDescribable> Items
    {
      get { return mItems;  }
    }

    public string Name
    {
      get { return mName; }
    }

    public string GlobalName
    {
      get { return Name; }
    }

    public string ItemType
    {
      get { return mItemType; }
      set { mItemType = value; }
    }

    public bool Exclude
    {
      // Always false, so a summary is never marked excluded.
      get { return false; }
    }

    public DocBookFragmentMap UserDefinedComments
    {
      get { return mUserDefinedComments; }
      set { mUserDefinedComments = value; }
    }

    public IDescribable Clone()
    {
      // MemberwiseClone is shallow: the clone shares the same Items list and description objects.
      return MemberwiseClone() as IDescribable;
    }
  }
}
