/*
 * Fills a mutable Dictionary through Add and wraps it in an ImmutableStackedDictionary on Build.
 * One builder starts a fresh single-layer dictionary. The other stacks a new layer over an
 * existing parent, keeping a running count of distinct keys across parent and layer. Both copy
 * their dictionary on the first Add after a Build, so a dictionary handed to an instance already
 * built is never written again.
 */
using System;
using System.Collections.Generic;

namespace Core.Containers
{
	public static class ImmutableStackedDictionaryBuilder
	{
		public static IImmutableStackedDictionaryBuilder<TKey, TValue> CreateNewDictionary<TKey, TValue>()
		{
			return new SingleDictionaryImmutableStackedDictionaryBuilder<TKey, TValue>();
		}

		public static IImmutableStackedDictionaryBuilder<TKey, TValue> AppendOrChangeDictionary<TKey, TValue>(ImmutableStackedDictionary<TKey, TValue> parentDictionary)
		{
			if (parentDictionary == null)
			{
				throw new ArgumentNullException("parentDictionary");
			}
			return new AppendToExistingDictionaryImmutableStackedDictionaryBuilder<TKey,TValue>(parentDictionary);
		}

		internal class SingleDictionaryImmutableStackedDictionaryBuilder<TKey, TValue> : IImmutableStackedDictionaryBuilder<TKey, TValue>
		{
			private Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

			/// <summary>
			/// Set by Build and cleared by the copy in the next Add. Repeated Builds with no Add in
			/// between wrap the same dictionary.
			/// </summary>
			private bool _wasRecentlyBuild;

			public void Add(TKey key, TValue value)
			{
				if (_wasRecentlyBuild)
				{
					// Copy-on-write: the next writes go to a fresh copy, and the old dictionary
					// stays as the built instance saw it.
					_dictionary = new Dictionary<TKey, TValue>(_dictionary);
					_wasRecentlyBuild = false;
				}
				// The indexer overwrites, so adding an existing key replaces its value instead of
				// throwing.
				_dictionary[key] = value;
			}

			public void Add(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
			{
				if (_wasRecentlyBuild)
				{
					_dictionary = new Dictionary<TKey, TValue>(_dictionary);
					_wasRecentlyBuild = false;
				}
				foreach (var pair in pairs)
				{
					_dictionary[pair.Key] = pair.Value;
				}
			}

			public ImmutableStackedDictionary<TKey, TValue> Build()
			{
				_wasRecentlyBuild = true;
				return new ImmutableStackedDictionary<TKey, TValue>(new ReadOnlyDictionaryView<TKey, TValue>(_dictionary));
			}
		}

		internal class AppendToExistingDictionaryImmutableStackedDictionaryBuilder<TKey, TValue> : IImmutableStackedDictionaryBuilder<TKey, TValue>
		{
			private readonly ImmutableStackedDictionary<TKey, TValue> _appendingToDictionary;
			/// <summary>
			/// Holds only the new layer; keys also in the parent shadow the parent's values.
			/// </summary>
			private Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();
			private int _count;
			private bool _wasRecentlyBuild;

			public AppendToExistingDictionaryImmutableStackedDictionaryBuilder(ImmutableStackedDictionary<TKey, TValue> appendingToDictionary)
			{
				_appendingToDictionary = appendingToDictionary;
				// Starts from the parent's distinct-key count and grows only for keys new to both
				// parent and layer.
				_count = appendingToDictionary.Count;
			}

			public void Add(TKey key, TValue value)
			{
				if (_wasRecentlyBuild)
				{
					_dictionary = new Dictionary<TKey, TValue>(_dictionary);
					_wasRecentlyBuild = false;
				}
				// Example: parent {a, b} gives count 2. Add(b) keeps 2 because b is shadowed.
				// Add(c) makes 3. Add(c) again keeps 3 because the layer already holds c.
				if(!_appendingToDictionary.ContainsKey(key) && !_dictionary.ContainsKey(key))
				{
					++_count;
				}
				_dictionary[key] = value;
			}

			public void Add(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
			{
				if (_wasRecentlyBuild)
				{
					_dictionary = new Dictionary<TKey, TValue>(_dictionary);
					_wasRecentlyBuild = false;
				}
				foreach (var pair in pairs)
				{
					if(!_appendingToDictionary.ContainsKey(pair.Key) && !_dictionary.ContainsKey(pair.Key))
					{
						++_count;
					}
					_dictionary[pair.Key] = pair.Value;
				}
			}

			public ImmutableStackedDictionary<TKey, TValue> Build()
			{
				_wasRecentlyBuild = true;
				// The parent becomes the child layer, and the running count becomes the stored
				// Count.
				return new ImmutableStackedDictionary<TKey, TValue>(_count, new ReadOnlyDictionaryView<TKey, TValue>(_dictionary),
					_appendingToDictionary);
			}
		}
	}
}
