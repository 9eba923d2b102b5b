/*
 * Indexes described items by type and name for each source, and also in a shared per-type map for
 * sources marked global. Lookups only reach sources that AddItem has already seen, and they check
 * the source's own map before the global one. AddReference records referers on the found entry,
 * and GetReferencedBy returns those records.
 */
using System.Collections.Generic;
using System.Xml.XPath;

namespace Jaltetor.TechWriter.Common
{
  public class ItemCache
  {
    /// <summary>
    /// Type to map of global items; entries are added here only from sources whose IsGlobal is set.
    /// </summary>
    private Dictionary<string, ItemCacheMap> mGlobalCache;
    private Dictionary<string, Dictionary<string, ItemCacheMap>> mSourceCache;

    public ItemCache()
    {
      mGlobalCache = new Dictionary<string, ItemCacheMap>();
      mSourceCache = new Dictionary<string, Dictionary<string, ItemCacheMap>>();
    }

    public void AddReference(string type, string name, string referingType, string referingName,
      IDescribable referingItem, Source referingSource)
    {
      ItemCacheEntry entry = GetEntry(type, name, referingSource);
      if (entry != null)
      {
        if (entry.ReferencedBy == null)
          entry.ReferencedBy = new SortedDictionary<string, ItemReferer>();
        // Referers are keyed by type and name, so a referer of type "table" named "orders" becomes
        // "table:orders"; a second call with the same pair keeps the first record.
        string key = referingType + ":" + referingName;
        if (!entry.ReferencedBy.ContainsKey(key))
        {
          ItemReferer item = new ItemReferer(referingName, referingType, referingSource, referingItem);
          entry.ReferencedBy.Add(key, item);
        }
      }
    }

    public void AddItem(string type, string name, IDescribable item, Source source)
    {
      ItemCacheEntry entry = new ItemCacheEntry();
      entry.Item = item;

      // The global map for the type is made even for a non-global source, so the local map below
      // can be built from it.
      if(!mGlobalCache.ContainsKey(type))
        mGlobalCache.Add(type, new ItemCacheMap());

      ItemCacheMap gmap = mGlobalCache[type];

      //add global scope for global sources
      if (source.IsGlobal)
      {
        // One entry object goes into both maps, so references added through either lookup land on
        // the same entry.
        entry.GlobalSource = source;
        gmap.Add(name, entry);
      }

      //add local scope
      if (!mSourceCache.ContainsKey(source.Name))
        mSourceCache.Add(source.Name, new Dictionary<string, ItemCacheMap>());
      Dictionary<string, ItemCacheMap> smap = mSourceCache[source.Name];

      if(!smap.ContainsKey(type))
        smap.Add(type, new ItemCacheMap(gmap));

      ItemCacheMap lmap = smap[type];
      lmap.Add(name, entry);
    }

    public ItemCacheMap GetItemMap(string type, Source source)
    {
      if (mSourceCache.ContainsKey(source.Name))
      {
        Dictionary<string, ItemCacheMap> smap = mSourceCache[source.Name];
        ItemCacheMap map = null;
        smap.TryGetValue(type, out map);
        if (map != null)
          return map;
        else
        {
          if (mGlobalCache.ContainsKey(type))
          {
            // A type missing for this source is built from the global map and stored, so later
            // calls return that same map.
            map = new ItemCacheMap(mGlobalCache[type]);
            smap.Add(type, map);
            return map;
          }
        }
      }
      return ItemCacheMap.Empty;
    }

    public SortedDictionary<string, ItemReferer> GetReferencedBy(string type, string name, Source source)
    {
      ItemCacheEntry entry = GetEntry(type, name, source);

      if (entry != null)
        return entry.ReferencedBy;

      return null;
    }

    /// <summary>
    /// The local map wins over the global one when both hold the name; null if neither does.
    /// </summary>
    private ItemCacheEntry GetEntry(string type, string name, Source source)
    {
      if (mSourceCache.ContainsKey(source.Name))
      {
        Dictionary<string, ItemCacheMap> smap = mSourceCache[source.Name];
        ItemCacheMap lmap = null;
        ItemCacheMap gmap = null;

        smap.TryGetValue(type, out lmap);
        mGlobalCache.TryGetValue(type, out gmap);

        if (lmap != null && lmap.ContainsKey(name))
        {
          return lmap[name];
        }
        else if (gmap != null && gmap.ContainsKey(name))
        {
          return gmap[name];
        }
      }
      return null;
    }
  }
}
