namespace Core.Multithreading
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using Core.Resources;
  using Core.Types;

  /// <summary>
  /// Thrown when a queue has been abandoned while getting items from it.
  /// </summary>
  public class AbandonedBlockingQueueException : InvalidOperationException
  {
    public AbandonedBlockingQueueException(string msg) : base(msg)
    { }
  }

  /// <summary>
  /// Queue that blocks on empty if Get is called.
  /// </summary>
  /// <typeparam name="T">Queue item type.</typeparam>
  /// <example>
  /// Example of using:
  /// <code>
  /// using System.Threading;
  /// using System;
  /// using Core.Multithreading;
  /// 
  /// namespace BlockingQueueExample
  /// {
  ///   class ConsumerClass
  ///   {
  ///     [STAThread]
  ///     static void Main(string[] args)
  ///     {
  ///       BlockingQueue&lt;int&gt; queue;
  /// 
  ///       queue = new BlockingQueue&lt;int&gt;();
  /// 
  ///       new Thread(new ThreadStart(delegate
  ///       {
  ///         for (int i = 0; i &lt; 20; i++)
  ///         {
  ///           queue.Put(i);
  ///           Console.WriteLine("Put: {0}", i);
  ///         }
  ///       })).Start();
  /// 
  ///       Thread.Sleep(5000);
  /// 
  ///       for (int i = 0; i &lt; 20; i++)
  ///       {
  ///         // Blocks
  ///         int j = queue.Get();
  /// 
  ///         if (j != i)
  ///         {
  ///           Console.WriteLine(String.Format("Error at pass {0}:  j = {1}", i, j));
  ///         }
  /// 
  ///         Console.WriteLine(String.Format("Got Item {0}.", j));
  ///       }
  /// 
  ///       Console.WriteLine("Done!");
  ///       Console.ReadLine();
  ///     }
  ///   }
  /// }
  /// </code>
  /// </example>
  public class BlockingQueue<T>
  {
    // ReSharper disable InconsistentNaming
    private Queue<T> _queue;

    private readonly object _syncRoot = new object();

    /// <summary>
    /// Signals "maybe items"; Get resets it only after seeing an empty queue under the lock.
    /// </summary>
    private ManualResetEvent _mre;
    private ManualResetEvent _quit;

    private WaitHandle[] _handles;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// Construct a BlockingQueue.
    /// </summary>
    public BlockingQueue()
    {
      _queue = new Queue<T>();
      _mre = new ManualResetEvent(false);
      _quit = new ManualResetEvent(false);

      // Order matters: Get treats WaitAny index 1 as abandonment.
      _handles = new WaitHandle[] { _mre, _quit };
    }

    /// <summary>
    /// Put an object in this queue.
    /// </summary>
    /// <param name="o">The object to be put in the queue.</param>
    public void Put(T o)
    {
      lock (_syncRoot)
      {
        _queue.Enqueue(o);

        // passed to get to change state
        _mre.Set();
      }
    }

    /// <summary>
    /// Abandon this queue. Get() will throw an exception for all waiting and future clients.
    /// </summary>
    public void Abandon()
    {
      // Never reset; once set, every waiting and later Get on an empty queue throws.
      _quit.Set();
    }

    /// <summary>
    /// Clear this queue.
    /// </summary>
    public void Clear()
    {
      lock (_syncRoot)
      {
        // Does not reset the event, so a waiting Get may wake, find nothing, reset and wait again.
        _queue.Clear();
      }
    }

    /// <summary>
    /// Get an item from this queue. Blocks until one is available.
    /// Throws an exception if the queue is abandoned.
    /// </summary>
    /// <returns>Item to get.</returns>
    public T Get()
    {
      // -1 is an infinite timeout, so this overload never throws TimeoutException.
      return Get(-1);
    }

    /// <summary>
    /// Get an item from this queue. Blocks until one is available or timeout arrives. Throws an exception if the queue is abandoned.
    /// </summary>
    /// <param name="item">Item that was acquired (if method returns true).</param>
    /// <param name="timeout">Timeout after which Get() locking stops.</param>
    /// <returns>Whether an item was acquired.</returns>
    public bool TryGet(out T item, int timeout)
    {
      try
      {
        // Abandonment and interrupts still surface as AbandonedBlockingQueueException; only a
        // timeout gives false.
        item = Get(timeout);

        return true;
      }
      catch (TimeoutException)
      {
        item = default(T);

        return false;
      }
    }

    private T Get(int timeout)
    {
      bool taken = false;
      try
      {
        T job = default(T);
        while (!taken)
        {
          lock (_syncRoot)
          {
            if (_queue.Count > 0)
            {
              job = _queue.Dequeue();
              taken = true;
            }
            else
              _mre.Reset();
          }

          if (!taken)
          {
            // The timeout restarts on every loop pass, so a Get that keeps waking to an empty
            // queue can wait longer than timeout overall.
            int h = WaitHandle.WaitAny(_handles, timeout, true);
            if (h == WaitHandle.WaitTimeout)
              throw new TimeoutException();

            // Checked only after a wait, so items already queued are still returned after Abandon.
            if (h == 1)
              throw new AbandonedBlockingQueueException(EnglishResources.GetString("Core.Multithreading.AbandonedQueue"));
          }
        }

        return job;
      }
      catch (ThreadInterruptedException e)
      {
        throw new AbandonedBlockingQueueException(e.Message);
      }
    }
  }
}
