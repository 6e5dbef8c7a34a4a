namespace Core.Multithreading
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using Core.Types;

  /// <summary>
  /// Thrown when a priority queue has been abandoned while getting items from it.
  /// </summary>
  public class AbandonedBlockingPriorityQueueException : InvalidOperationException
  {
    public AbandonedBlockingPriorityQueueException(string msg) : base(msg)
    { }
  }

  /// <summary>
  /// BlockingPriorityQueue.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class BlockingPriorityQueue<T> : ICloneable where T : class
  {
    /// <summary>
    /// Number of live heap entries; it can be smaller than _internalList.Count because Pop shrinks
    /// this counter without removing the slot, and AddInternal reuses such slots.
    /// </summary>
    private int _internalListCount;

    // ReSharper disable InconsistentNaming
    protected readonly IComparer<T> _itemComparer;
    // ReSharper restore InconsistentNaming
    private readonly ManualResetEvent _mre;
    private readonly ManualResetEvent _quit;
    private readonly WaitHandle[] _handles;

    public BlockingPriorityQueue()
      : this(Comparer<T>.Default)
    { }

    // ReSharper disable InconsistentNaming
    protected List<T> _internalList = new List<T>();
    // ReSharper restore InconsistentNaming

    private readonly object _syncRoot = new object();

    /// <summary>
    /// Both events start unset, so Pop blocks until an item arrives or Abandon is called. Index 1
    /// of _handles is the quit event, which Pop relies on.
    /// </summary>
    public BlockingPriorityQueue([NotNull] IComparer<T> c)
    {
      _itemComparer = c;
      _mre = new ManualResetEvent(false);
      _quit = new ManualResetEvent(false);
      _handles = new WaitHandle[] { _mre, _quit };
    }

    public BlockingPriorityQueue(int capacity)
      : this(Comparer<T>.Default)
    {
      _internalList.Capacity = capacity;
    }

    public BlockingPriorityQueue([NotNull] IComparer<T> c, int capacity)
      : this(c)
    {
      _internalList.Capacity = capacity;
    }

    /// <summary>
    /// With copyList false the new queue shares the list instance with the other queue, so changes
    /// through either one affect both.
    /// </summary>
    protected BlockingPriorityQueue([NotNull] List<T> otherQueueInternalList, [NotNull] IComparer<T> comparer, bool copyList, int internalListCount)
      : this(comparer)
    {
      _internalList = copyList ? new List<T>(otherQueueInternalList) : otherQueueInternalList;
      _internalListCount = internalListCount;
    }

    /// <summary>
    /// _quit is never reset, so every later Pop that has to wait throws at once. Items still queued
    /// can still be popped.
    /// </summary>
    public void Abandon()
    {
      _quit.Set();
    }

    public void Push([NotNull] T item)
    {
      lock (_syncRoot)
      {
        #region Get last free element

        // Index of the new element before it is added: with 3 live items it lands at index 3 and
        // sifts up toward index 0.
        int j = Count;
        AddInternal(item);

        #endregion Get last free element

        #region Upheap

        while (true)
        {
          if (j == 0) break;
          else
          {
            // Parent of heap index j; for example, j = 5 and j = 6 both give parent 2.
            int i = (j - 1) / 2;
            // A tie with the parent stops the sift, so equal items keep no guaranteed insertion
            // order.
            if (OnCompare(j, i) >= 0) break;

            SwitchElements(j, i);

            j = i;
          }
        }

        #endregion Upheap

        // Set inside the lock so a consumer that just reset the event cannot miss the wakeup.
        _mre.Set();
      }
    }
    
    /// <summary>
    /// Blocks the calling thread until there's an entry in the queue.
    /// </summary>
    /// <returns>Next item.</returns>
    /// <exception cref="AbandonedBlockingPriorityQueueException"/>
    [NotNull]
    public T Pop()
    {
      // T is a reference type, so a null item means "nothing taken yet" and the loop retries after
      // each wakeup.
      try
      {
        T item = default(T);
        while (item == null)
        {
          lock (_syncRoot)
          {
            if (Count > 0)
            {
              #region Get .Top

              item = _internalList[0];

              #endregion Get .Top

              #region Downheap

              int i = 0;

              // Replace .Top by last element
              _internalList[0] = _internalList[Count - 1];
              // The vacated last slot keeps its reference until AddInternal overwrites it.
              _internalListCount--;

              // Downheap
              while (true)
              {
                int aktMinIndex = i;
                int lIndex = 2 * i + 1;
                int rIndex = 2 * i + 2;

                // Moves i to the smaller child; the right-child check compares against that, so i
                // ends on the smallest of the three.
                if (Count > lIndex && (OnCompare(i, lIndex) > 0))
                  i = lIndex;
                if (Count > rIndex && (OnCompare(i, rIndex) > 0))
                  i = rIndex;

                if (i == aktMinIndex) break;
                else
                  SwitchElements(i, aktMinIndex);
              }

              #endregion Downheap
            }
            else
              _mre.Reset();
          }

          if (item == null)
          {
            // WaitAny returns the lowest signalled index, so a pending item wakeup wins over
            // abandonment when both are set.
            if (WaitHandle.WaitAny(_handles) == 1) throw new AbandonedBlockingPriorityQueueException("Thread was waiting on a blocking queue that has been abandoned.");
          }
        }

        return item;
      }
      catch (ThreadInterruptedException e)
      {
        // Interrupt, which ThreadManager uses on threads it cannot abort, is reported to callers
        // the same way as abandonment.
        throw new AbandonedBlockingPriorityQueueException(e.Message);
      }
    }

    public void Clear()
    {
      lock (_syncRoot)
      {
        // clear list
        _internalList.Clear();
        _internalListCount = 0;
      }
    }

    public object Clone()
    {
      lock (_syncRoot)
      {
        // Copies the list so the clone's heap is independent, but it starts with fresh events and
        // is not abandoned.
        return new BlockingPriorityQueue<T>(_internalList, _itemComparer, true, _internalListCount);
      }
    }

    protected int Count
    {
      get { return _internalListCount; }
    }

    protected void SwitchElements(int i, int j)
    {
      T dummy = _internalList[i];
      _internalList[i] = _internalList[j];
      _internalList[j] = dummy;
    }

    #region Template method

    /// <summary>
    /// Get whether element at index i is smaller than element at index j. Return negative value if
    /// element at index i is smaller. Return positive value, if element at index j is smaller.
    /// Return 0 if they are equal.
    /// </summary>
    /// <param name="i">Index 1.</param>
    /// <param name="j">Index 2.</param>
    /// <returns>"tri-state": negative, zero or positive.</returns>
    protected virtual int OnCompare(int i, int j)
    {
      return _itemComparer.Compare(_internalList[i], _internalList[j]);
    }

    #endregion Template method

    #region Internals

    /// <summary>
    /// Writes into a slot left over from an earlier Pop when one exists, so the list never shrinks
    /// and only grows by Add.
    /// </summary>
    protected void AddInternal(T item)
    {
      // add last free element
      if (_internalList.Count > Count) _internalList[Count] = item;
      else _internalList.Add(item);
      _internalListCount++;
    }


    #endregion Internals
  }
}
