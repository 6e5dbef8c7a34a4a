namespace Core.Multithreading
{
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Threading;

  /// <summary>
  /// Mutex that admits waiting threads in arrival order and lets the owning thread re-enter. Each
  /// Enter must be matched by a Leave on the same thread.
  /// </summary>
  public class FifoMutex
  {
    private readonly Queue<ManualResetEvent> activeMREs = new Queue<ManualResetEvent>();
    private readonly Queue<ManualResetEvent> freeMREs = new Queue<ManualResetEvent>();
    private readonly object syncRoot = new object();

    private bool blockIncomingRequests;
    private Thread threadInSection;

    // in case that thread entered section 2 times, count must be coherent
    private int threadEnterCount;

    #region EnterCriticalSection

    public void EnterCriticalSection()
    {
      ManualResetEvent mre = null;
      // Every waiter gets its own event queued in arrival order, so Leave wakes exactly the oldest
      // one.
      lock (this.syncRoot)
      {
        // block if needed
        if (this.blockIncomingRequests && this.threadInSection != Thread.CurrentThread)
        {
          mre = this.PrepareMRE();
        }
        else
        {
          // Taken directly when free or already owned by this thread, the re-entrant case.
          this.blockIncomingRequests = true;

          this.threadInSection = Thread.CurrentThread;
          this.threadEnterCount++;
        }
      }

      if (mre != null)
      {
        // wait for critical section

        bool signalled = false;
        try
        {
          mre.WaitOne();
          signalled = true;
        }
        finally
        {
          if (!signalled)
          {
            lock (this.syncRoot)
            {
              this.AbandonMRE(mre);
            }
          }
        }

        // re-entering critical section
        lock (this.syncRoot)
        {
          // Reset before pooling so the event can be handed to a later waiter unsignalled.
          mre.Reset();
          this.freeMREs.Enqueue(mre);

          // first in queue: Enter critical section
          this.threadInSection = Thread.CurrentThread;
          this.threadEnterCount++;
        }
      }
    }

    #endregion EnterCriticalSection

    #region LeaveCriticalSection

    public void LeaveCriticalSection()
    {
      lock (this.syncRoot)
      {
        Debug.Assert(this.threadInSection == Thread.CurrentThread, "FifoMutex.LeaveCriticalSection: Leaving thread different than entering thread!");

        // Extra Leave calls are clamped at zero instead of going negative.
        if (this.threadEnterCount > 0)
        {
          this.threadEnterCount--;
        }

        Debug.Assert(this.threadEnterCount >= 0, "FifoMutex.LeaveCriticalSection: threadEnterCount < 0.");

        if (this.threadEnterCount == 0)
        {
          this.threadInSection = null;

          // activate first from queue and wait for it to enter critical section
          if (this.activeMREs.Count > 0)
          {
            ManualResetEvent mre = this.activeMREs.Dequeue();

            // signal next waiting thread to enter (enter line in specified order)
            mre.Set();
          }
          else
          {
            // Cleared only when nobody waits; otherwise ownership passes straight to the next
            // waiter.
            this.blockIncomingRequests = false;
          }
        }
      }
    }

    #endregion LeaveCriticalSection

    #region PrepareMRE

    /// <summary>
    /// Caller must hold syncRoot. Reuses pooled events to avoid creating one per contended entry.
    /// </summary>
    private ManualResetEvent PrepareMRE()
    {
      ManualResetEvent mre = this.freeMREs.Count == 0 ? new ManualResetEvent(false) : this.freeMREs.Dequeue();
      this.activeMREs.Enqueue(mre);

      return mre;
    }

    /// <summary>
    /// Caller must hold syncRoot. Withdraws a waiter that stopped waiting; if ownership was already
    /// handed to it, passes ownership on to the next waiter.
    /// </summary>
    private void AbandonMRE(ManualResetEvent mre)
    {
      if (this.activeMREs.Contains(mre))
      {
        int count = this.activeMREs.Count;
        for (int i = 0; i < count; i++)
        {
          ManualResetEvent queued = this.activeMREs.Dequeue();
          if (queued != mre)
          {
            this.activeMREs.Enqueue(queued);
          }
        }
      }
      else if (this.activeMREs.Count > 0)
      {
        this.activeMREs.Dequeue().Set();
      }
      else
      {
        this.blockIncomingRequests = false;
      }

      mre.Reset();
      this.freeMREs.Enqueue(mre);
    }

    #endregion PrepareMRE
  }
}
