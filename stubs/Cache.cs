// Stand-in for the common library's Cache (outside code no registry serves).
using System;
using System.Collections.Generic;
using System.Linq;

namespace allalor.common.caching
{
  public class Cache<TValue, TKey>
  {
    private readonly Func<TValue, TKey> m_primaryKey;
    private readonly Dictionary<TKey, TValue> m_values = new Dictionary<TKey, TValue>();

    public Cache(Func<TValue, TKey> primaryKey)
    {
      m_primaryKey = primaryKey;
    }

    public int Count {
      get { lock (m_values) return m_values.Count; }
    }

    public TValue this[TKey key] {
      get { lock (m_values) return m_values[key]; }
    }

    public void Upsert(IEnumerable<TValue> values)
    {
      lock (m_values) {
        foreach (TValue value in values)
          m_values[m_primaryKey(value)] = value;
      }
    }

    public void Clear()
    {
      lock (m_values) m_values.Clear();
    }

    public SecondaryKey<TS> AddSecondaryKey<TS>(Func<TValue, TS> secondaryKey)
    {
      return new SecondaryKey<TS>(this, secondaryKey);
    }

    // Read from the current values, so it stays in step with every upsert and clear.
    public class SecondaryKey<TS>
    {
      private readonly Cache<TValue, TKey> m_cache;
      private readonly Func<TValue, TS> m_key;

      internal SecondaryKey(Cache<TValue, TKey> cache, Func<TValue, TS> key)
      {
        m_cache = cache;
        m_key = key;
      }

      public IEnumerable<TValue> this[TS key] {
        get {
          lock (m_cache.m_values)
            return m_cache.m_values.Values.Where(_value => EqualityComparer<TS>.Default.Equals(m_key(_value), key)).ToList();
        }
      }
    }
  }
}
