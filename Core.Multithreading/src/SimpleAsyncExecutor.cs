namespace Core.Multithreading
{
  using System;

  /// <summary>
  /// Executes ExecuteDelegate in an asynchronous thread, once for each TriggerExecution call.
  /// </summary>
  public class SimpleAsyncExecutor
  {
    /// <summary>
    /// The Execute delegate that should be implemented by the user of this class.
    /// </summary>
    public delegate void ExecuteDelegate();

    private readonly ExecuteDelegate _executeDelegate;
    private SimpleAsyncJobExecutor<object> _jobExecutor;
    /// <summary>
    /// A single shared placeholder job; each TriggerExecution queues one run, and runs happen one
    /// at a time on one worker thread.
    /// </summary>
    private readonly object _dummy = new object();

    /// <summary>
    /// Initializes an instance of a <see cref="SimpleAsyncExecutor"/>.
    /// </summary>
    /// <param name="executeDelegate">The executor delegate.</param>
    /// <param name="executorDescription">Describes what does this gadget for threadmanager.</param>
    /// <exception cref="ArgumentNullException"/>
    public SimpleAsyncExecutor(ExecuteDelegate executeDelegate, string executorDescription)
    {
      if (executeDelegate == null)
        throw new ArgumentNullException("executeDelegate");

      _executeDelegate = executeDelegate;
      // The worker thread is created lazily on the first TriggerExecution, not here.
      _jobExecutor = new SimpleAsyncJobExecutor<object>(Execute, executorDescription);
    }

    /// <summary>
    /// Triggeres exectution on separate thread.
    /// </summary>
    public void TriggerExecution()
    {
      _jobExecutor.EnqueueAsyncJob(_dummy);
    }

    private void Execute(object dummy)
    {
      _executeDelegate();
    }
  }
}
