using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Items of one type by name. A local map sees its own entries first and then those of the
	/// global map it was built on.
	/// </summary>
	public class ItemCacheMap
	{
		private static readonly ItemCacheMap mEmpty = new ItemCacheMap();
		private readonly Dictionary<string, ItemCacheEntry> mItems = new Dictionary<string, ItemCacheEntry>();
		private readonly ItemCacheMap mGlobal;

		public ItemCacheMap()
		{
		}

		public ItemCacheMap(ItemCacheMap global)
		{
			mGlobal = global;
		}

		public static ItemCacheMap Empty
		{
			get { return mEmpty; }
		}

		/// <summary>
		/// The first entry added under a name is kept.
		/// </summary>
		public void Add(string name, ItemCacheEntry entry)
		{
			if (!mItems.ContainsKey(name))
				mItems.Add(name, entry);
		}

		public bool ContainsKey(string name)
		{
			return name != null && (mItems.ContainsKey(name) || (mGlobal != null && mGlobal.ContainsKey(name)));
		}

		public ItemCacheEntry this[string name]
		{
			get
			{
				ItemCacheEntry entry;
				if (mItems.TryGetValue(name, out entry) || mGlobal == null)
					return mItems[name];
				return mGlobal[name];
			}
		}

		public int Count
		{
			get
			{
				int count = mItems.Count;
				if (mGlobal != null)
				{
					foreach (string name in mGlobal.Names)
						if (!mItems.ContainsKey(name))
							count++;
				}
				return count;
			}
		}

		private IEnumerable<string> Names
		{
			get
			{
				foreach (string name in mItems.Keys)
					yield return name;
				if (mGlobal != null)
					foreach (string name in mGlobal.Names)
						yield return name;
			}
		}

		public void Clear()
		{
			mItems.Clear();
		}
	}
}
