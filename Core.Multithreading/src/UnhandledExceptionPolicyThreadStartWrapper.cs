/*
 * Runs a thread's entry delegate and hands any exception escaping it to an unhandled-exception
 * policy, except thread abort and interrupt, which pass through untouched.
 */
namespace Core.Multithreading
{
  using System;
  using System.Threading;

  /// <summary>
  /// Payload wrapper for unhandled exception policy executions.
  /// </summary>
  internal class UnhandledExceptionPolicyThreadStartWrapper
  {
    private readonly ThreadStart _threadStart;
    private readonly IUnhandledThreadExceptionPolicy _policy;

    public UnhandledExceptionPolicyThreadStartWrapper(ThreadStart threadStart, IUnhandledThreadExceptionPolicy policy)
    {
      _threadStart = threadStart;
      _policy = policy;
    }

    public void ThreadStart()
    {
      try
      {
        _threadStart();
      }

      // ThreadAbortException is not ThreadInterruptedException!
      catch (ThreadAbortException)
      {
        throw;
      }
      catch (ThreadInterruptedException)
      {
        throw;
      }
      catch (Exception e)
      {
        // Returning false from Handle rethrows the exception with its stack intact; true lets the
        // thread end normally.
        if (!_policy.Handle(e)) throw;
      }
    }
  }
}
