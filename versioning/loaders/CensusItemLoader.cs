/*
 * Loads the JSON files of the census entries that have one given type, skipping archived entries
 * unless asked. Each entry is loaded through JSONLoader on up to the given number of parallel
 * threads, and each result is passed to a callback, which gets null when loading fails. Subclasses
 * may change how one entry is loaded by overriding LoadImpl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace com.garrarel.snowstorm.versioning.loaders
{
  using com.garrarel.snowstorm.versioning.census;

  public class CensusItemLoader<T>
  {
    private readonly ushort m_parallelism;
    private readonly string m_type;
    private readonly bool m_loadArchivedItems;

    // ***** CensusItemLoader *****

    public CensusItemLoader(ushort parallelism, string type, bool loadArchivedItems)
    {
      m_parallelism = parallelism;
      m_type = type;
      m_loadArchivedItems = loadArchivedItems;
    }

    // ***** Methods *****

    /// <summary>
    /// Loads the census items of this loader's type on up to parallelism threads; returns when all are done.
    /// </summary>
    public void Load(JSONLoader jsonLoader, IEnumerable<CensusItem> census, Action<T> itemLoadComplete)
    {
      // The type is compared with ==, which is case-sensitive, so "template" would not match
      // "TEMPLATE".
      IEnumerable<CensusItem> items = census.Where(_item => _item.Type == m_type && (m_loadArchivedItems || _item.Archived == false));
      // ParallelOptions rejects a MaxDegreeOfParallelism of 0, so a parallelism of 0 throws here.
      var options = new ParallelOptions { MaxDegreeOfParallelism = m_parallelism };
      // The callback may run on several threads at once, so it must be thread-safe.
      Parallel.ForEach(items, options, _item => LoadImpl(jsonLoader, _item, itemLoadComplete));
    }

    protected virtual void LoadImpl(JSONLoader jsonLoader, CensusItem item, Action<T> itemLoadComplete)
    {
      // JSONLoader.Load returns default(T) for a missing or invalid file, so the callback sees
      // null rather than an exception.
      itemLoadComplete(jsonLoader.Load<T>(item.Path));
    }
  }
}
