/*
 * Implements IReadOnlyDictionary over a private Dictionary that only its constructors fill. One
 * constructor shares another instance's backing dictionary. The others copy entries in, either
 * throwing on a duplicate key or, with ignoreDuplicates, keeping the last value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Containers.DebugViews;


namespace Core.Containers
{
	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[DebuggerTypeProxy(typeof(ReadOnlyDictionaryDebugView<,>))]
	public class ReadOnlyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
	{
		private readonly Dictionary<TKey, TValue> _dictionary;

		public ReadOnlyDictionary(ReadOnlyDictionary<TKey, TValue> readOnlyDictionary)
		{
			// Shares the backing dictionary rather than copying it; both instances then read the
			// same data.
			_dictionary = readOnlyDictionary._dictionary;
		}

		public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
		{
			// Copies the entries, so later changes to the source do not show here.
			_dictionary = new Dictionary<TKey, TValue>(dictionary);
		}

		public ReadOnlyDictionary(IReadOnlyCollection<KeyValuePair<TKey, TValue>> keyValuePairs, bool ignoreDuplicates = false)
		{
			// Presized from the collection's Count.
			_dictionary = new Dictionary<TKey, TValue>(keyValuePairs.Count);
			if(ignoreDuplicates)
			{
				foreach (var keyValuePair in keyValuePairs)
				{
					// Last value wins: pairs (a,1) then (a,2) leave a = 2. Without the flag,
					// Dictionary.Add throws on the second pair.
					_dictionary[keyValuePair.Key] = keyValuePair.Value;
				}
			}
			else
			{
				foreach (var keyValuePair in keyValuePairs)
				{
					_dictionary.Add(keyValuePair.Key, keyValuePair.Value);
				}
			}
		}

		public ReadOnlyDictionary(ICollection<KeyValuePair<TKey, TValue>> keyValuePairs, bool ignoreDuplicates = false)
		{
			_dictionary = new Dictionary<TKey, TValue>(keyValuePairs.Count);
			if (ignoreDuplicates)
			{
				foreach (var keyValuePair in keyValuePairs)
				{
					_dictionary[keyValuePair.Key] = keyValuePair.Value;
				}
			}
			else
			{
				foreach (var keyValuePair in keyValuePairs)
				{
					_dictionary.Add(keyValuePair.Key, keyValuePair.Value);
				}
			}
		}

		public ReadOnlyDictionary(IEnumerable<KeyValuePair<TKey, TValue>> keyValuePairs, bool ignoreDuplicates = false)
		{
			// Checks ICollection first, then IReadOnlyCollection, only to choose a starting
			// capacity of Count + 1. Any other sequence starts at the default capacity.
			if (keyValuePairs is ICollection<KeyValuePair<TKey, TValue>>)
			{
				_dictionary = new Dictionary<TKey, TValue>(((ICollection<KeyValuePair<TKey, TValue>>)keyValuePairs).Count + 1);
			}
			else if(keyValuePairs is IReadOnlyCollection<KeyValuePair<TKey, TValue>>)
			{
				_dictionary = new Dictionary<TKey, TValue>(((IReadOnlyCollection<KeyValuePair<TKey, TValue>>)keyValuePairs).Count + 1);
			}
			else
			{
				_dictionary = new Dictionary<TKey, TValue>();
			}
			if (ignoreDuplicates)
			{
				foreach (var keyValuePair in keyValuePairs)
				{
					_dictionary[keyValuePair.Key] = keyValuePair.Value;
				}
			}
			else
			{
				foreach (var keyValuePair in keyValuePairs)
				{
					_dictionary.Add(keyValuePair.Key, keyValuePair.Value);
				}
			}
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return _dictionary.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Count
		{
			get
			{
				return _dictionary.Count;
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				// The Dictionary indexer throws KeyNotFoundException for an absent key.
				return _dictionary[key];
			}
		}

		public IEnumerable<TKey> Keys
		{
			get
			{
				return _dictionary.Keys;
			}
		}

		public IEnumerable<TValue> Values
		{
			get
			{
				return _dictionary.Values;
			}
		}

		public bool ContainsKey(TKey key)
		{
			return _dictionary.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return _dictionary.TryGetValue(key, out value);
		}
	}
}
