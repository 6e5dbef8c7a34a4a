/*
 * Extension methods that wrap a list, dictionary or HashSet in the matching read-only view type.
 * Each call creates a new view object around the source without copying its contents.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Core.Containers
{
    public static class ReadOnlyViewsExtensions
    {
        #region List -> ReadOnlyList

        [MethodImpl(MethodImplOptions.AggressiveInlining | (MethodImplOptions)512 /* AggressiveOptimization, absent from net48 */)]
        public static ReadOnlyListView<T> AsReadOnlyListView<T>(this IList<T> list) 
            => new ReadOnlyListView<T>(list);

        
        [MethodImpl(MethodImplOptions.AggressiveInlining | (MethodImplOptions)512 /* AggressiveOptimization, absent from net48 */)]
        public static ReadOnlyDictionaryView<TKey, TValue> AsReadOnlyDictionaryView<TKey, TValue>(this IDictionary<TKey, TValue> dictionary) 
            => new ReadOnlyDictionaryView<TKey, TValue>(dictionary);

        [MethodImpl(MethodImplOptions.AggressiveInlining | (MethodImplOptions)512 /* AggressiveOptimization, absent from net48 */)]
        public static ReadOnlyHashSetView<T> AsReadOnlyHashSetView<T>(this HashSet<T> set)
            => new ReadOnlyHashSetView<T>(set);

        
        #endregion
    }
}
