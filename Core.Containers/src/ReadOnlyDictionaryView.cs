/*
 * Exposes an IDictionary through IReadOnlyDictionary without copying it; the twin of
 * ReadOnlyListView. Changes made through the wrapped dictionary are visible at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Containers.DebugViews;

namespace Core.Containers
{
    /// <summary>
    /// The open generic proxy type is closed with this view's TKey and TValue when the debugger
    /// shows it.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(ReadOnlyDictionaryDebugView<,>))]
    public class ReadOnlyDictionaryView<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        /// <summary>
        /// This is the only state, and every member forwards to it, so missing keys, the order of
        /// Keys and Values and enumeration during changes all behave as the wrapped dictionary
        /// does.
        /// </summary>
        private readonly IDictionary<TKey, TValue> _wrappedDictionary;

        public ReadOnlyDictionaryView(IDictionary<TKey, TValue> wrappedDictionary)
        {
            // Null is rejected once here, so no other member needs a null check.
            _wrappedDictionary = wrappedDictionary ?? throw new ArgumentNullException(nameof(wrappedDictionary));
        }

        public int Count => _wrappedDictionary.Count;

        /// <summary>
        /// A missing key throws just as the wrapped indexer does; TryGetValue or ContainsKey probe
        /// without throwing.
        /// </summary>
        public TValue this[TKey key] => _wrappedDictionary[key];

        /// <summary>
        /// Returns the wrapped dictionary's own key and value collections, typed only as sequences.
        /// </summary>
        public IEnumerable<TKey> Keys => _wrappedDictionary.Keys;

        public IEnumerable<TValue> Values => _wrappedDictionary.Values;

        public bool ContainsKey(TKey key) => _wrappedDictionary.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _wrappedDictionary.TryGetValue(key, out value);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _wrappedDictionary.GetEnumerator();

        /// <summary>
        /// The non-generic enumerator reuses the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
