/*
 * Keeps values in a dictionary by key: Store adds or overwrites an entry, and Get returns the
 * type's default, such as null, for a missing key.
 */
using System.Collections.Generic;

namespace Core.Ixbetor
{
	public class Cache<TKey, TValue>
  {
  	private readonly Dictionary<TKey, TValue> _cache = new Dictionary<TKey, TValue>();

    public TValue Get(TKey key)
    {
      var result = default(TValue);
      if (_cache.ContainsKey(key))
      {
        result = _cache[key];
      }
      return result;
    }

    public void Store(TKey key, TValue value)
    {
      _cache[key] = value;
    }
  }
}
