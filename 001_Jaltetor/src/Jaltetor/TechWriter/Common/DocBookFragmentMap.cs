using System.Collections.ObjectModel;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// DocBook fragments keyed by their Key, for example user-defined comment sections by tag name.
	/// </summary>
	public class DocBookFragmentMap : KeyedCollection<string, DocBookFragment>
	{
		protected override string GetKeyForItem(DocBookFragment item)
		{
			return item.Key;
		}
	}
}
