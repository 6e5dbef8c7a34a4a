/*
 * Exposes an IList through IReadOnlyList without copying it. Count, the indexer and enumeration
 * all read straight from the wrapped list, so changes made through that list are visible at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Core.Containers.DebugViews;

namespace Core.Containers
{
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(ReadOnlyCollectionDebugView<>))]
    public class ReadOnlyListView<T> : IReadOnlyList<T>
    {
        #region PRIVATE DATA

        private readonly IList<T> _wrappedList;

        #endregion

        #region Constructors

        public ReadOnlyListView(IList<T> wrappedList)
        {
            // A null list is rejected here, so no other member checks for it.
            _wrappedList = wrappedList ?? throw new ArgumentNullException(nameof(wrappedList));
        }

        #endregion

        #region Interfaces



        [MethodImpl(MethodImplOptions.AggressiveInlining | (MethodImplOptions)512 /* AggressiveOptimization, absent from net48 */)]
        public IEnumerator<T> GetEnumerator()
        {
            return _wrappedList.GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining | (MethodImplOptions)512 /* AggressiveOptimization, absent from net48 */)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Casts to the non-generic interface so that the list's own non-generic enumerator is
            // returned.
            return ((IEnumerable)_wrappedList).GetEnumerator();
        }

        #endregion

        #region Properties

        public int Count => _wrappedList.Count;

        /// <summary>
        /// What an out-of-range index does is decided by the wrapped list's indexer.
        /// </summary>
        public T this[int index] => _wrappedList[index];

        #endregion
    }
}
