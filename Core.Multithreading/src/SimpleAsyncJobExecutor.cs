namespace Core.Multithreading
{
  using System;
  using Core.Tools;

  /// <summary>
  /// Executes incoming jobs in asynchronous thread.
  /// </summary>
  /// <typeparam name="T">Job type.</typeparam>
  public class SimpleAsyncJobExecutor<T>
  {
    /// <summary>
    /// The Execute delegate that should be implemented by the user of this class.
    /// </summary>
    public delegate void ExecuteJobDelegate(T job);

    private readonly string _threadDescription;
    private readonly ExecuteJobDelegate _executeJobDelegate;
    private BlockingQueue<T> _blockingQueue;
    private readonly object _syncRoot = new object();

    /// <summary>
    /// Initializes an instance of a <see cref="SimpleAsyncJobExecutor&lt;T&gt;"/>.
    /// </summary>
    /// <param name="executeJobDelegate">Delegate that consumes incoming objects.</param>
    /// <param name="jobExecutorDescription">Describes the worker thread: what will it do.</param>
    /// <exception cref="ArgumentNullException"/>
    public SimpleAsyncJobExecutor(ExecuteJobDelegate executeJobDelegate, string jobExecutorDescription)
    {
      if (executeJobDelegate == null)
        throw new ArgumentNullException("executeJobDelegate");

      _executeJobDelegate = executeJobDelegate;
      _threadDescription = jobExecutorDescription;
    }

    /// <summary>
    /// Enqueues object and triggers its execution in execution thread.
    /// </summary>
    /// <param name="job">Job to execute.</param>
    public void EnqueueAsyncJob(T job)
    {
      // Creates the queue and worker on first use; the lock makes sure only one worker is ever
      // started.
      InitIfNeeded();

      // ReSharper disable PossibleNullReferenceException
      _blockingQueue.Put(job);
      // ReSharper restore PossibleNullReferenceException
    }

    private void Worker()
    {
      try
      {
        // The flag is rechecked only between jobs; shutdown normally ends the loop through Abandon
        // making Get throw.
        while (ThreadManager.Instance.IsRunning)
        {
          T job = _blockingQueue.Get();

          try
          {
            // Exceptions from a job are swallowed so one failing job does not stop the worker.
            _executeJobDelegate(job);
          }
          catch 
          {
            // no rethrow: we dont want to step out of the while loop
          }
        }
      }
      catch (AbandonedBlockingQueueException)
      {
        // silently exit of the loop
      }
    }

    private void InitIfNeeded()
    {
      lock (_syncRoot)
      {
        if (_blockingQueue == null)
        {
          _blockingQueue = new BlockingQueue<T>();

          ThreadManager.Instance.CreateAndStartThread(Worker, null, _threadDescription);
          // Hooked to shutdown so the worker blocked in Get wakes and exits before StopAllThreads
          // joins it.
          ThreadManager.Instance.ShutdownEvent += _blockingQueue.Abandon;
        }
      }
    }
  }
}
