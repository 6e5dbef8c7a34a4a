namespace Core.Multithreading
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using Core.Tools;
  using Core.Types;

  /// <summary>
  /// ThreadManager. The purpose of this class is to manage all the threads (and their creation) used in the system. Can be used as singleton.
  /// </summary>
  public sealed class ThreadManager
  {
    public bool IsRunning
    {
      get { return isRunning; }
    }

    /// <summary>
    /// False until the first thread is created and set back to false by StopAllThreads; volatile so
    /// worker loops see the change.
    /// </summary>
    private volatile bool isRunning;
    private int threadCounter;

    private readonly List<ThreadInfo> _threads;

    private readonly object handlersSyncObject = new object();
    private ShutdownEventHandler shutdownHandlers;

    public event ThreadStartingEvent OnThreadStartingEvent;

    public event ShutdownEventHandler ShutdownEvent
    {
      add
      {
        lock (handlersSyncObject) { shutdownHandlers += value; }
      }
      remove
      {
        lock (handlersSyncObject) { shutdownHandlers -= value; }
      }
    }

    public event ThreadEvent OnThreadStoppingEvent;
    public event ThreadEvent OnThreadAboutToAbortEvent;
    public event ThreadEvent OnThreadStoppedEvent;

    /// <summary>
    /// Application closes when this event is set.
    /// </summary>
    [NotNull]
    public WaitHandle ApplicationClosingWaitHandle
    {
      get
      {
        return _applicationClosingManualResetEvent;
      }
    }

    private readonly EventWaitHandle _applicationClosingManualResetEvent;

    private readonly bool _isMono = Type.GetType("Mono.Runtime") != null;

    #region c-tor + d-tor

    private ThreadManager()
    {
      _applicationClosingManualResetEvent = new ManualResetEvent(false);

      isRunning = false;
      MainThread = Thread.CurrentThread;

      _threads = new List<ThreadInfo>();

      // main thread name starts with zero
      if (Thread.CurrentThread.Name == null)
        Thread.CurrentThread.Name = string.Format("{0}", threadCounter);
      threadCounter++;
    }
    #endregion c-tor + d-tor

    /// <summary>
    /// Thread currently running all the code (should be thread that initialized this assembly).
    /// Usefull when displaying controls (must run in creating thread).
    /// </summary>
    public Thread MainThread { get; private set; }

    #region Instance

    private static readonly ThreadManager instance;

    public static ThreadManager Instance
    {
      get
      {
        return instance;
      }
    }

    static ThreadManager()
    {
      instance = new ThreadManager();
    }
    #endregion Instance

    #region CreateThread

    /// <summary>
    /// Creates and returns the thread specified by the given thread start delegate.
    /// </summary>
    /// <param name="threadStart">The delegate that represents the method to be executed when this Thread is started.</param>
    /// <returns>The created thread.</returns>
    [NotNull]
    public Thread CreateAndStartThread([NotNull] ThreadStart threadStart)
    {
      return CreateAndStartThread(threadStart, null);
    }

    /// <summary>
    /// Creates and returns the thread specified by the given thread start delegate.
    /// </summary>
    /// <param name="threadStart">The delegate that represents the method to be executed when this Thread is started.</param>
    /// <param name="policy">Thread-wide Unhandled exception policy.</param>
    [NotNull]
    public Thread CreateAndStartThread([NotNull] ThreadStart threadStart, [CanBeNull] IUnhandledThreadExceptionPolicy policy)
    {
      return CreateAndStartThread(threadStart, policy, null);
    }

    /// <summary>
    /// Creates and returns the thread specified by the given thread start delegate.
    /// </summary>
    /// <param name="threadStart">The delegate that represents the method to be executed when this Thread is started.</param>
    /// <param name="policy">Thread-wide Unhandled exception policy handler.</param>
    /// <param name="threadDescription">Describes what does this thread do.</param>
    /// <returns>Created and started thread.</returns>
    [NotNull]
    public Thread CreateAndStartThread([NotNull] ThreadStart threadStart, [CanBeNull] IUnhandledThreadExceptionPolicy policy, [CanBeNull] string threadDescription)
    {
      return CreateAndStartThread(threadStart, policy, threadDescription, null);
    }

    /// <summary>
    /// Creates and returns the thread specified by the given thread start delegate.
    /// </summary>
    /// <param name="threadStart">The delegate that represents the method to be executed when this Thread is started.</param>
    /// <param name="policy">Thread-wide Unhandled exception policy handler.</param>
    /// <param name="threadDescription">Describes what does this thread do.</param>
    /// <param name="joinTimeout">Custom timeout how much to wait for thread to exit.</param>
    /// <returns>Created and started thread.</returns>
    [NotNull]
    public Thread CreateAndStartThread([NotNull] ThreadStart threadStart, [CanBeNull] IUnhandledThreadExceptionPolicy policy, [CanBeNull] string threadDescription, [CanBeNull] int? joinTimeout)
    {
      ThreadStart threadStartFunction = threadStart;

      // The policy wrapper goes inside the Mono wrapper, so the policy sees payload exceptions
      // first.
      threadStartFunction = policy != null ? new UnhandledExceptionPolicyThreadStartWrapper(threadStart, policy).ThreadStart : threadStartFunction;

      threadStartFunction = _isMono ? new MonoHackThreadStartWrapper(threadStartFunction).ThreadStart : threadStartFunction;

      // The default description uses the original delegate, not the wrappers.
      if (string.IsNullOrEmpty(threadDescription))
        threadDescription = threadStart.Target + "." + threadStart.Method.Name;

      // Create the thread
      Thread thd = new Thread(threadStartFunction) { IsBackground = true };

      lock (this)
      {
        // Set under the lock together with registration, so a thread created during StopAllThreads
        // ends up running and registered.
        isRunning = true;

        thd.Name = string.Format("{0}", threadCounter);
        threadCounter++;

        _threads.Add(new ThreadInfo(thd, threadDescription, joinTimeout));
      }

      // Raised before Start, so handlers see the thread before it runs. Handlers are read without
      // a lock.
      ThreadStartingEvent startingEvt = OnThreadStartingEvent;
      if (startingEvt != null)
        startingEvt(thd.Name, threadDescription, thd);

      thd.Start();

      return thd;
    }
    #endregion CreateThread

    #region StopAllThreads

    /// <summary>
    /// Order: mark not running, set the closing handle, run shutdown handlers, then join each
    /// thread, aborting it and finally interrupting it if it does not exit. timeout is in
    /// milliseconds for each thread unless that thread has its own JoinTimeout.
    /// </summary>
    public void StopAllThreads(int timeout)
    {
      ShutdownEventHandler handlers;
      lock (handlersSyncObject)
      {
        handlers = shutdownHandlers;
      }

      ThreadEvent threadStoppingEvent;
      ThreadEvent threadAbortedEvent;
      ThreadEvent threadstoppedEvent;
      List<ThreadInfo> threads;

      lock (this)
      {
        threadStoppingEvent = OnThreadStoppingEvent;
        threadAbortedEvent = OnThreadAboutToAbortEvent;
        threadstoppedEvent = OnThreadStoppedEvent;

        // Takes a snapshot and clears the list, so threads created during shutdown are not joined.
        threads = new List<ThreadInfo>(_threads);
        _threads.Clear();

        // raise app-close-event
        isRunning = false;
      }

      // Signalled before the handlers so WaitForSignal callers exit in parallel with them.
      _applicationClosingManualResetEvent.Set();

      if (handlers != null)
        handlers();

      // Sleep(1) yields so woken threads can run before the joins begin.
      Thread.Sleep(1); // Give other threads to catch up

      // handle all other threads
      for (int i = 0; i < threads.Count; i++)
      {
        ThreadInfo threadInfo = threads[i];

        try
        {
          Thread thd = threadInfo.Thread;

          if (threadStoppingEvent != null)
            threadStoppingEvent(thd.Name, thd);

          int joinTimeout = timeout;
          if (threadInfo.JoinTimeout.HasValue)
            joinTimeout = threadInfo.JoinTimeout.Value;

          if (!thd.Join(joinTimeout))
          {
            if (threadAbortedEvent != null)
              threadAbortedEvent(thd.Name, thd);

            // Abort runs on a separate thread so a blocked abort cannot hang shutdown. With
            // joinTimeout = 2000, the stopper gets 6000 ms before the interrupt fallback.
            Thread stopper = new Thread(() =>
            {
              Thread.CurrentThread.IsBackground = true;
              thd.Abort();
            });

            stopper.Start();
            if (!stopper.Join(3 * joinTimeout))
            {
              Log.Instance.LogDebug("ThreadManager: Cannot abort thread. Name: {0}", thd.Name);
              // An interrupt makes a thread blocked in a wait throw ThreadInterruptedException,
              // which the queues turn into their abandon exceptions.
              thd.Interrupt();
            }
          }
          if (threadstoppedEvent != null)
            threadstoppedEvent(thd.Name, thd);
        }
        catch (Exception)
        {
          // swallow any exception on join, because thread can be already stopped before join call
        }
      }
    }
    #endregion StopAllThreads

    #region GetAllThreads

    [NotNull]
    public IEnumerable<Thread> GetAllThreads()
    {
      List<ThreadInfo> threadInfos;

      // Returns a snapshot; threads registered later are not included, and after StopAllThreads
      // the list is empty.
      lock (this)
      {
        threadInfos = new List<ThreadInfo>(_threads);
      }

      foreach (ThreadInfo threadInfo in threadInfos)
      {
        yield return threadInfo.Thread;
      }
    }
    #endregion GetAllThreads

    private class ThreadInfo
    {
      #region Constructors

      public ThreadInfo([NotNull] Thread thread, [NotNull] string description, [CanBeNull] int? joinTimeout)
      {
        Thread = thread;
        Description = description;
        JoinTimeout = joinTimeout;
      }

      #endregion Constructors

      #region Properties

      [NotNull]
      public Thread Thread { get; private set; }

      [NotNull]
      public string Description { get; private set; }

      [CanBeNull]
      public int? JoinTimeout { get; private set; }

      #endregion Properties
    }
  }

  public static class ThreadManagerWaitHandleHelper
  {
    public enum WaitResult
    {
      /// <summary>
      /// Something happened; all is good.
      /// </summary>
      Signaled = 0,

      /// <summary>
      /// Timeout.
      /// </summary>
      Timeout = 1,

      /// <summary>
      /// Error or closing.
      /// </summary>
      ApplicationExit = 2,
    }

    public static WaitResult WaitForSignal([NotNull] WaitHandle waitHandle, int millisecondsTimeout = Timeout.Infinite, bool exitContext = true)
    {
      // The handle passed in is index 0, so a signal has priority over the closing handle when
      // both are set.
      int idx = WaitHandle.WaitAny(new [] { waitHandle, ThreadManager.Instance.ApplicationClosingWaitHandle }, millisecondsTimeout, exitContext);
      if (idx == WaitHandle.WaitTimeout) return WaitResult.Timeout;
      // Any other index means the application-closing handle was set.
      return idx != 0 ? WaitResult.ApplicationExit : WaitResult.Signaled;
    }

    public static WaitResult WaitForSignal([NotNull] WaitHandle waitHandle, TimeSpan timeout, bool exitContext = true)
    {
      int idx = WaitHandle.WaitAny(new[] { waitHandle, ThreadManager.Instance.ApplicationClosingWaitHandle }, timeout, exitContext); 
      if (idx == WaitHandle.WaitTimeout) return WaitResult.Timeout;
      return idx != 0 ? WaitResult.ApplicationExit : WaitResult.Signaled;
    }
  }
}
