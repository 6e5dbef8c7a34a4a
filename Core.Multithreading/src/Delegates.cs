/*
 * The delegates, the enum and the policy interface that ThreadManager and CommandsScheduler use.
 */
namespace Core.Multithreading
{
  using System;
  using System.Threading;

  public delegate void ShutdownEventHandler();

  public delegate void ThreadStartingEvent(string name, string description, Thread thread);

  public delegate void ThreadEvent(string name, Thread thread);

  public delegate void CommandDelegate();

  /// <summary>
  /// AtTime: run at the given time; AfterInterval: run after a delay, re-timed when the clock jumps.
  /// </summary>
  public enum ExecuteBehavior
  {
    AtTime,
    AfterInterval
  }

  /// <summary>
  /// Decides about an exception that escaped a managed thread: true ends the thread normally,
  /// false lets the exception go on unhandled.
  /// </summary>
  public interface IUnhandledThreadExceptionPolicy
  {
    bool Handle(Exception e);
  }
}
