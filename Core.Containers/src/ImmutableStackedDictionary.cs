/*
 * Layers one read-only dictionary over an optional chain of older layers, so lookups try the top
 * layer first and fall back to the child. A key in the top layer hides the same key further down.
 * Count is stored, not computed, so whoever builds an instance must pass the number of distinct
 * keys across all layers. Enumeration yields the top layer's pairs first, then the child's pairs
 * whose keys the top layer lacks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core.Containers.DebugViews;

namespace Core.Containers
{
	[DebuggerDisplay("Count = {Count}")]
	[DebuggerTypeProxy(typeof(ReadOnlyDictionaryDebugView<,>))]
	public class ImmutableStackedDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
	{
		/// <summary>
		/// Fixed at construction: the top layer's own Count for a single layer, or the count passed
		/// in for a stacked one.
		/// </summary>
		private readonly int _count;

		private readonly IReadOnlyDictionary<TKey, TValue> _dictionary;
		/// <summary>
		/// Null for a single layer; each check of it below ends the fallback chain there.
		/// </summary>
		private readonly ImmutableStackedDictionary<TKey, TValue> _childDictionary;

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Count
		{
			get
			{
				return _count;
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				if (!TryGetValue(key, out value))
				{
					throw new KeyNotFoundException();
				}
				return value;
			}
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			foreach(var pair in _dictionary)
			{
				yield return pair;
			}
			if (_childDictionary != null)
			{
				foreach (var pair in _childDictionary)
				{
					// Skips child pairs shadowed by the top layer. The child's own enumeration
					// removes shadowing further down in the same way, so each key is yielded once,
					// with its topmost value.
					if (!_dictionary.ContainsKey(pair.Key))
					{
						yield return pair;
					}
				}
			}
		}

		public IEnumerable<TKey> Keys
		{
			get
			{
				foreach(var keyValuePair in this)
				{
					yield return keyValuePair.Key;
				}
			}
		}

		public IEnumerable<TValue> Values
		{
			get
			{
				foreach (var keyValuePair in this)
				{
					yield return keyValuePair.Value;
				}
			}
		}

		public bool ContainsKey(TKey key)
		{
			if (_dictionary.ContainsKey(key))
			{
				return true;
			}
			return _childDictionary != null && _childDictionary.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			if (_dictionary.TryGetValue(key, out value))
			{
				return true;
			}
			// Recurses down the chain; the first layer holding the key wins, so the returned value
			// is always the topmost one.
			return _childDictionary != null && _childDictionary.TryGetValue(key, out value);
		}

		internal ImmutableStackedDictionary(IReadOnlyDictionary<TKey, TValue> dictionary)
		{
			_dictionary = dictionary;
			_count = dictionary.Count;
		}

		internal ImmutableStackedDictionary(int count, IReadOnlyDictionary<TKey, TValue> dictionary, ImmutableStackedDictionary<TKey, TValue> childDictionary)
		{
			_count = count;
			_dictionary = dictionary;
			_childDictionary = childDictionary;
		}
	}
}
