/*
 * Collects elements in a List and hands out a read-only view of it. The same view object is
 * returned by each BuildReadOnlyList call until the next Add. Add then switches to a fresh copy of
 * the list, so a view already handed out keeps showing the elements it had.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Containers
{
    public class ReadOnlyListBuilder<T> : IEnumerable<T>
    {
        #region Variables

        List<T> _list;
        /// <summary>
        /// Non-null exactly when a view over the current _list has been handed out and _list must
        /// not be changed in place.
        /// </summary>
        IReadOnlyList<T> _lastCreatedReadOnlyListView;

        #endregion

        #region Constructors

        public ReadOnlyListBuilder()
        {
            _list = new List<T>();
        }

        public ReadOnlyListBuilder(int capacity)
        {
            _list = new List<T>(capacity);
        }

        #endregion

        #region Methods

        public void Add(T element)
        {
            if (_lastCreatedReadOnlyListView != null)
            {
                // For example, after adding a and b, building view V and then adding c, the
                // builder works on a new list [a, b, c] while V still shows [a, b].
                _list = new List<T>(_list);
                _lastCreatedReadOnlyListView = null;
            }
            _list.Add(element);

        }

        public IReadOnlyList<T> BuildReadOnlyList()
        {
            if (_lastCreatedReadOnlyListView == null)
            {
                _lastCreatedReadOnlyListView = new ReadOnlyListView<T>(_list);
            }
            return _lastCreatedReadOnlyListView;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion
    }  
}
