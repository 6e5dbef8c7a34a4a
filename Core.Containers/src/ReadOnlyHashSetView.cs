/*
 * Wraps a HashSet so callers can query it but not change it, and every query forwards to the
 * wrapped set. When a set comparison is given another view, it passes that view's inner HashSet
 * instead of the view itself. The CreateNew methods copy the wrapped set, apply the operation to
 * the copy and return a new view, so the original never changes. The view keeps a reference rather
 * than a copy, so later changes made through the owner's HashSet show up here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Containers.DebugViews;

namespace Core.Containers
{
    /// <summary>
    /// A hashset "view" which makes sure the underlying data cannot be modified.
    /// Useful for example when exposing an internal structure to the outside of your class.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(ReadOnlyCollectionDebugView<>))]
    public class ReadOnlyHashSetView<T> : IReadOnlySet<T>
    {
        #region private DATA

        /// <summary>
        /// Shared with whoever built the view, not copied; only that owner can change its contents.
        /// </summary>
        private readonly HashSet<T> _hashSet;

        #endregion

        #region Properties

        public int Count => _hashSet.Count;

        #endregion

        #region Constructors

        public ReadOnlyHashSetView(HashSet<T> hashSet)
        {
            // A null set is rejected here, so no other member needs to check for it.
            _hashSet = hashSet ?? throw new ArgumentNullException(nameof(hashSet));
        }

        #endregion

        #region Methods

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _hashSet.GetEnumerator();
        }

        public bool Contains(T item)
        {
            return _hashSet.Contains(item);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            // Passing the inner HashSet instead of the view lets HashSet see a real set rather
            // than a plain sequence of items; the same unwrapping is used by every method below.
            return _hashSet.IsSubsetOf(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            return _hashSet.IsProperSubsetOf(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            return _hashSet.IsSupersetOf(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            return _hashSet.IsProperSupersetOf(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return _hashSet.Overlaps(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            return _hashSet.SetEquals(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
        }

        public ReadOnlyHashSetView<T> CreateNewUnionWith(IEnumerable<T> other)
        {
            // The copy is made first so the operation changes only the copy and never _hashSet.
            var newHashSet = new HashSet<T>(_hashSet, _hashSet.Comparer);
            newHashSet.UnionWith(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
            return new ReadOnlyHashSetView<T>(newHashSet);
        }

        public ReadOnlyHashSetView<T> CreateNewIntersectWith(IEnumerable<T> other)
        {
            var newHashSet = new HashSet<T>(_hashSet, _hashSet.Comparer);
            // For example, a view of {1, 2, 3} intersected with {2, 5} returns a new view of {2}
            // and still holds {1, 2, 3} itself.
            newHashSet.IntersectWith(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
            return new ReadOnlyHashSetView<T>(newHashSet);
        }

        public ReadOnlyHashSetView<T> CreateNewSymmetricExceptWith(IEnumerable<T> other)
        {
            var newHashSet = new HashSet<T>(_hashSet, _hashSet.Comparer);
            // Keeps the items found in exactly one of the two sets: {1, 2, 3} with {3, 4} gives
            // {1, 2, 4}.
            newHashSet.SymmetricExceptWith(other is ReadOnlyHashSetView<T> readOnlyHashSetView ? readOnlyHashSetView._hashSet : other);
            return new ReadOnlyHashSetView<T>(newHashSet);
        }

        #endregion
    }
}
