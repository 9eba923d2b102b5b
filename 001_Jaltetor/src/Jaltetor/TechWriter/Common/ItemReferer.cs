/*
 * Holds a referring item (its name, type, source and describable object) together with the
 * ItemReference entries it points to. The list is created with the object and has no setter, so
 * callers add to it in place and every reader sees that same list.
 */
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An item that refers to other items, with the references it makes.
	/// </summary>
	public class ItemReferer
	{
		private string mRefererName;
		private string mRefererType;
		private Source mRefererSource;
		private IDescribable mReferer;
		private List<ItemReference> mReferences = new List<ItemReference>();

		public ItemReferer()
		{
		}

		public ItemReferer(string refererName, string refererType, Source refererSource, IDescribable referer)
		{
			mRefererName = refererName;
			mRefererType = refererType;
			mRefererSource = refererSource;
			mReferer = referer;
		}

		public string RefererName
		{
			get { return mRefererName; }
			set { mRefererName = value; }
		}

		public string RefererType
		{
			get { return mRefererType; }
			set { mRefererType = value; }
		}

		public Source RefererSource
		{
			get { return mRefererSource; }
			set { mRefererSource = value; }
		}

		public IDescribable Referer
		{
			get { return mReferer; }
			set { mReferer = value; }
		}

		public List<ItemReference> References
		{
			get { return mReferences; }
		}
	}
}
