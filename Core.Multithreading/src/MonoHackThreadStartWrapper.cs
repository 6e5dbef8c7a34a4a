namespace Core.Multithreading
{
  using System;
  using System.Threading;

  /// <summary>
  /// Mono has problems with aborting/interrupting threads that are summoned inside native code (e. g. WaitOne method). Because
  /// native codes lingers this wrapper after 1ms yields thread. This should be only thread wrapper that cannot be aborted
  /// peacefully.
  /// </summary>
  internal class MonoHackThreadStartWrapper
  {
    private readonly ThreadStart _threadStart;

    public MonoHackThreadStartWrapper(ThreadStart threadStart)
    {
      _threadStart = threadStart;
    }

    /// <summary>
    /// Abort and interrupt end the thread quietly after a 1 ms sleep. Other exceptions are rethrown
    /// after Sleep(0).
    /// </summary>
    public void ThreadStart()
    {
      try
      {
        _threadStart.Invoke();
      }
      catch (ThreadAbortException)
      {
        Thread.Sleep(1);
        // Returning does not cancel an abort; the runtime rethrows ThreadAbortException at the end
        // of the catch.
        return;
      }

      // ThreadAbortException is not ThreadInterruptedException!
      catch (ThreadInterruptedException)
      {
        Thread.Sleep(1);
        return;
      }
      catch (Exception)
      {
        Thread.Sleep(0);
        throw;
      }
      Thread.Sleep(1);
    }
  }
}
