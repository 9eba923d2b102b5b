/*
 * Ties an item to a global source and to its referers, kept in key order.
 */
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	public class ItemCacheEntry
	{
		public IDescribable Item;
		public Source GlobalSource;
		public SortedDictionary<string, ItemReferer> ReferencedBy;
	}
}
