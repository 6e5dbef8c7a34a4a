/*
 * Keeps a binary heap in a list, in slots 1 through Count, with slot 0 as a placeholder, so slot
 * i's children are 2i and 2i+1 and its parent is i/2. The item the comparer ranks lowest sits at
 * slot 1. A dictionary maps each item to its slot, so NotifyChange and Remove can find an item and
 * sift it back into place. Public indexes are 0-based and are shifted by one onto slots.
 * Synchronized returns a subclass built over the same list and map that locks around each
 * operation.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.Diagnostics;

namespace Core.Containers
{
	[DebuggerDisplay("Count = {Count}")]
	public class MutablePriorityQueue<T> : IMutablePriorityQueue<T>
	{
		public MutablePriorityQueue(IComparer<T> itemComparer)
			: this()
		{
			// Runs after the private constructor has set up an empty heap.
			this.itemComparer = itemComparer;
		}

		private readonly object syncRoot = new object();
		/// <summary>
		/// Next unused slot, always Count + 1. List entries at or past it are leftovers that Push
		/// reuses.
		/// </summary>
		private int freeIndex;
		/// <summary>
		/// Items are dictionary keys, so an item can be queued once at a time; pushing it again
		/// throws from Dictionary.Add.
		/// </summary>
		private readonly Dictionary<T, int> objectToIndexMap;
		private readonly List<T> internalList;
		internal IComparer<T> itemComparer;

		private MutablePriorityQueue()
		{
			freeIndex = 1;
			objectToIndexMap = new Dictionary<T, int>();
			// Placeholder that keeps the root at slot 1.
			internalList = new List<T> { default(T) };
		}

		/// <summary>
		/// Adopts the given list and map as they are, without copying.
		/// </summary>
		private MutablePriorityQueue(int freeIndex, Dictionary<T, int> objectToIndexMap, List<T> internalList, IComparer<T> itemComparer)
		{
			this.itemComparer = itemComparer;
			this.freeIndex = freeIndex;
			this.objectToIndexMap = objectToIndexMap;
			this.internalList = internalList;
			this.itemComparer = itemComparer;
		}

		public virtual int Count
		{
			get
			{
				return freeIndex - 1;
			}
		}

		public virtual T this[int index]
		{
			get
			{
				CheckRange(index);
				// Public index 0 is slot 1, the root.
				return internalList[index + 1];
			}
			set
			{
				CheckRange(index);
				// Replaces the item at a slot: drops the old item's map entry, records the new
				// one, then re-sifts that slot.
				objectToIndexMap.Remove(internalList[index + 1]);
				internalList[index + 1] = value;
				objectToIndexMap.Add(value, index + 1);
				NotifyChangeByIndex(index);
			}
		}

		#region ICloneable Members

		public virtual object Clone()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

		public virtual void Clear()
		{
			internalList.Clear();
			internalList.Add(default(T));
			objectToIndexMap.Clear();
			freeIndex = 1;
		}

		public virtual void Push(T item)
		{
			int index = freeIndex++;
			// Example: Push on an empty queue gives index 1 and freeIndex 2. The list holds only
			// the placeholder (count 1 < 2), so the item is appended. After a Pop, the leftover
			// slot is overwritten instead.
			if (internalList.Count < freeIndex)
			{
				internalList.Add(item);
			}
			else
			{
				internalList[index] = item;
			}
			objectToIndexMap.Add(item, index);
			UpHeap(index);
		}

		public virtual T Peek()
		{
			if (freeIndex > 1)
			{
				return internalList[1];
			}
			else
			{
				throw new Exception("MutablePriorityQueue: Cannot pop from empty collection!");
			}
		}

		public virtual T Pop()
		{
			if (freeIndex > 1)
			{
				T result = internalList[1];
				// The last heap item moves to the root and is sifted down. When the popped item is
				// the only one, topObject is the result itself.
				var topObject = internalList[--freeIndex];
				internalList[1] = topObject;
				objectToIndexMap[topObject] = 1;
				// Removing after the assignment above also clears the entry when the popped item
				// was the last one.
				objectToIndexMap.Remove(result);
				DownHeap(1);
				return result;
			}
			else
			{
				throw new Exception("MutablePriorityQueue: Cannot pop from empty collection!");
			}
		}

		public virtual void NotifyChange(T item)
		{
			if (!objectToIndexMap.ContainsKey(item))
			{
				throw new Exception("MutablePriorityQueue: Change notification failed. Unknown item!");
			}
			int index = objectToIndexMap[item];
			// A changed priority may need to move either way; at most one of the two sifts moves
			// it.
			this.DownHeap(index);
			UpHeap(index);
		}

		public virtual void Remove(T item)
		{
			if (!objectToIndexMap.ContainsKey(item))
			{
				throw new Exception("MutablePriorityQueue: Remove failed. Unknown item!");
			}
			int index = objectToIndexMap[item];
			// Same as Pop: the last item fills the gap and is re-sifted. The map entry is removed
			// last, so removing the final slot leaves no stale entry.
			var topObject = internalList[--freeIndex];
			internalList[index] = topObject;
			objectToIndexMap[topObject] = index;
			objectToIndexMap.Remove(item);

			DownHeap(index);
			UpHeap(index);
		}

		public virtual void NotifyChangeByIndex(int index)
		{
			CheckRange(index);
			DownHeap(index + 1);
			UpHeap(index + 1);
		}

		#region Object overrides

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Environment.NewLine);
			sb.Append(" Hashmap cnt:" + objectToIndexMap.Count.ToString());
			sb.Append(" Internal list cnt:" + Count.ToString());

			for (int i = 1; i <= Count; i++)
			{
				sb.Append(Environment.NewLine + "\t[");
				sb.Append(internalList[i].ToString());
				sb.Append("]");
			}
			return sb.ToString();
		}

		#endregion

		public static MutablePriorityQueue<T> Synchronized(MutablePriorityQueue<T> src)
		{
			return new MutablePriorityQueueSyncWrapper(src);
		}

		#region private members

		private void UpHeap(int index)
		{
			int nav = index >> 1;
			// Swaps with the parent while strictly smaller; an equal priority stops the climb.
			for (; index > 1; index = nav, nav >>= 1)
			{
				if (CompareElements(index, nav) < 0)
				{
					SwitchElements(index, nav);
				}
				else break;
			}
		}
		private void DownHeap(int index)
		{
			int swapChild;
			// Loops while the slot has at least one child. Example: freeIndex 6 (five items)
			// allows slots 1 and 2.
			for (; index <= (freeIndex - 1) >> 1; index = swapChild)
			{
				swapChild = index << 1;

				// A right child exists only below freeIndex; the smaller child is chosen so it can
				// become the parent.
				if (swapChild + 1 < freeIndex && CompareElements(swapChild + 1, swapChild) < 0)
				{
					swapChild = swapChild + 1;
				}

				if (CompareElements(swapChild, index) >= 0)//if the child node is greater than the parent node, not exchange 
				{
					break;
				}

				SwitchElements(index, swapChild);
			}
		}
		private void SwitchElements(int i, int j)
		{
			var value1 = internalList[i];
			var value2 = internalList[j];
			internalList[i] = value2;
			internalList[j] = value1;
			// Every swap updates both map entries, so the map always matches the list.
			objectToIndexMap[value1] = j;
			objectToIndexMap[value2] = i;
		}
		private int CompareElements(int i, int j)
		{
			return itemComparer.Compare(internalList[i], internalList[j]);
		}

		private void CheckRange(int index)
		{
			// Accepts 0 through Count - 1; on an empty queue every index throws.
			if (index < 0 || index > Count - 1)
			{
				throw new IndexOutOfRangeException("MutablePriorityQueue: Index out of range");
			}
		}

		#endregion

		/// <summary>
		/// Built over the source's list, map and comparer. Each override takes this instance's
		/// syncRoot before calling the base method.
		/// </summary>
		private class MutablePriorityQueueSyncWrapper : MutablePriorityQueue<T>
		{
			internal MutablePriorityQueueSyncWrapper(MutablePriorityQueue<T> src)
				: base(src.freeIndex, src.objectToIndexMap, src.internalList, src.itemComparer)
			{
			}

			public override T this[int index]
			{
				get
				{
					lock (syncRoot)
					{
						return base[index];
					}
				}
				set
				{
					lock (syncRoot)
					{
						base[index] = value;
					}
				}
			}

			public override void NotifyChange(T item)
			{
				lock (syncRoot)
				{
					base.NotifyChange(item);
				}
			}

			public override void NotifyChangeByIndex(int index)
			{
				lock (syncRoot)
				{
					base.NotifyChangeByIndex(index);
				}
			}

			public override void Remove(T item)
			{
				lock (syncRoot)
				{
					base.Remove(item);
				}
			}

			public override void Push(T item)
			{
				lock (syncRoot)
				{
					base.Push(item);
				}
			}

			public override T Pop()
			{
				lock (syncRoot)
				{
					return base.Pop();
				}
			}

			public override T Peek()
			{
				lock (syncRoot)
				{
					return base.Peek();
				}
			}

			public override void Clear()
			{
				lock (syncRoot)
				{
					base.Clear();
				}
			}

			#region Object overrides

			public override string ToString()
			{
				lock (syncRoot)
				{
					return base.ToString();
				}
			}

			#endregion
		}
	}
}
