/*
 * Debugger proxies named by the [DebuggerTypeProxy] attributes of the read-only containers: they
 * show the items as a flat array.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Core.Containers.DebugViews
{
    /// <summary>
    /// The debugger builds this from the container itself; each read of Items enumerates the
    /// wrapped collection into a new array, so the view shows its current contents.
    /// </summary>
    internal sealed class ReadOnlyCollectionDebugView<T>
    {
        private readonly IEnumerable<T> _collection;

        public ReadOnlyCollectionDebugView(IEnumerable<T> collection)
        {
            _collection = collection;
        }

        /// <summary>
        /// RootHidden lists the array's elements straight under the container, with no Items node
        /// in between.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public T[] Items => _collection.ToArray();
    }

    /// <summary>
    /// It is the same as the collection view, but for key-value pairs, so each entry shows its key
    /// and value.
    /// </summary>
    internal sealed class ReadOnlyDictionaryDebugView<TKey, TValue>
    {
        private readonly IEnumerable<KeyValuePair<TKey, TValue>> _dictionary;

        public ReadOnlyDictionaryDebugView(IEnumerable<KeyValuePair<TKey, TValue>> dictionary)
        {
            _dictionary = dictionary;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public KeyValuePair<TKey, TValue>[] Items => _dictionary.ToArray();
    }
}
