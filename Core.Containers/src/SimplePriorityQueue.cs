/*
 * A binary min-heap kept in a List: index 0 always holds the item that the comparer ranks
 * smallest, and the children of index i are at 2i+1 and 2i+2. The live size is tracked in
 * _internalListCount and not by the list's length. Pop only lowers that count and leaves the old
 * last slot in the list, and Push reuses such slots before growing the list. Clone copies the
 * list, so the two heaps change independently, but the items themselves are shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Containers
{
    /// <summary>
    /// Not the fastest data structure ever, but it does what it's supposed to do... and does it very good. 
    /// The main reason to use this data structure is that it can be cloned.
    /// Faster solution is much more complicated...
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class SimplePriorityQueue<T> : IPriorityQueue<T>, ICloneable
    {
        #region Protected DATA

        /// <summary>
        /// Items that this comparer ranks smaller are popped first.
        /// </summary>
        protected readonly IComparer<T> _itemComparer;

        #endregion

        // internal list of objects. Its size cannot be smaller than Count
        protected List<T> _internalList = new List<T>();

        /// <summary>
        /// The number of live heap items; list slots at and above this index are left over from
        /// earlier Pops.
        /// </summary>
        private int _internalListCount;

        public SimplePriorityQueue()
            : this(Comparer<T>.Default)
        {
        }

        public SimplePriorityQueue(IComparer<T> c)
        {
            _itemComparer = c;
        }

        public SimplePriorityQueue(int capacity)
            : this(Comparer<T>.Default, capacity)
        {
        }

        public SimplePriorityQueue(IComparer<T> c, int capacity)
        {
            _itemComparer = c;
            _internalList.Capacity = capacity;
        }

        /// <summary>
        /// With copyList false the new queue shares the same list with the other queue; Clone
        /// always passes true.
        /// </summary>
        protected SimplePriorityQueue(List<T> otherQueueInternalList, IComparer<T> comparer,
            bool copyList, int internalListCount)
        {
            _internalList = copyList
                ? new List<T>(otherQueueInternalList)
                : otherQueueInternalList;

            _itemComparer = comparer;
            _internalListCount = internalListCount;
        }

        public void Push(T item)
        {
            // The new item lands at the first free index and then sifts up.
            var idx = Count;
            AddInternal(item);

            while (idx != 0)
            {
                // For example, index 5 and index 6 both have parent 2.
                var parent = (idx - 1) / 2; // integer division

                // Stops when the item is not smaller than its parent; equal items are not swapped.
                if (OnCompare(idx, parent) >= 0)
                {
                    break;
                }

                SwitchElements(idx, parent);
                idx = parent;
            }
        }

        public T Pop()
        {
            T result;

            if (Count > 0)
            {
                result = _internalList[0];
                var parent = 0;
                // The last item moves to the root and sifts down; its old slot keeps its reference
                // until a later Push reuses it.
                _internalList[0] = _internalList[Count - 1];
                _internalListCount--;

                while (true)
                {
                    var prevParent = parent;

                    var firstChild = 2 * parent + 1;
                    var secondChild = 2 * parent + 2;

                    // The second test compares against the winner of the first, so the smaller
                    // child is chosen. For example, with a parent of 7 and children 3 and 5: 7 > 3
                    // picks the first child, 3 > 5 is false, and 7 swaps with 3.
                    if (Count > firstChild && OnCompare(parent, firstChild) > 0)
                    {
                        parent = firstChild;
                    }

                    if (Count > secondChild && OnCompare(parent, secondChild) > 0)
                    {
                        parent = secondChild;
                    }

                    if (parent == prevParent)
                    {
                        break;
                    }

                    SwitchElements(parent, prevParent);
                }
            }
            else
            {
                // Popping an empty queue throws a plain Exception rather than returning a default
                // value.
                throw new Exception("Cannot get an element from an empty queue!");
            }

            return result;
        }

        public T Peek()
        {
            if (Count == 0)
            {
                throw new Exception("Cannot peek an element from an empty queue!");
            }

            return _internalList[0];
        }


        public void Clear()
        {
            _internalList.Clear();
            _internalListCount = 0;
        }

        public object Clone()
        {
            // Passes true so the clone gets its own copy of the list, including any leftover
            // slots.
            return new SimplePriorityQueue<T>(_internalList, _itemComparer, true, _internalListCount);
        }

        public int Count => _internalListCount;

        //------------------------------------------------------------

        // protected functions

        protected void SwitchElements(int i, int j)
        {
            var h = _internalList[i];
            _internalList[i] = _internalList[j];
            _internalList[j] = h;
        }

        /// <summary>
        /// Virtual so that a derived queue can change the ordering; both sifts compare only through
        /// this method.
        /// </summary>
        protected virtual int OnCompare(int i, int j)
        {
            return _itemComparer.Compare(_internalList[i], _internalList[j]);
        }

        //------------------------------------------------------------
        // private functions

        private void AddInternal(T item)
        {
            // Reuses a slot left by Pop before adding to the list.
            if (_internalList.Count > _internalListCount)
            {
                _internalList[_internalListCount] = item;
            }
            else
            {
                _internalList.Add(item);
            }

            _internalListCount++;
        }
    }
}
