namespace Core.Multithreading
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Threading;
  using Core.Containers;
  using Core.Resources;
  using Core.Tools;
  using Core.Types;

  /// <summary>
  /// Contains ScheduleItem and property by which it is sorted.
  /// </summary>
  internal class ScheduleItem
  {
    public ScheduleItem(CommandDelegate command, DateTime executeTime, ExecuteBehavior executeBehavior)
    {
      Command = command;
      ExecuteTime = executeTime;
      ExecuteBehavior = executeBehavior;
    }

    public CommandDelegate Command { get; private set; }
    public DateTime ExecuteTime { get; set; }
    public ExecuteBehavior ExecuteBehavior { get; private set; }
  }

  /// <summary>
  /// Compares schedule items: the first is the one that we want to execute now or the soonest.
  /// </summary>
  internal class ScheduleItemComparer : IComparer<ScheduleItem>
  {
    #region IComparer<ScheduleItem> Members

    /// <summary>
    /// Compares by <see cref="ScheduleItem.ExecuteTime"/>.
    /// </summary>
    /// <param name="x">LHS.</param>
    /// <param name="y">RHS.</param>
    /// <returns>Comparison result.</returns>
    public int Compare(ScheduleItem x, ScheduleItem y)
    {
      // Null items sort first.
      if (x == null)
        return y == null ? 0 : -1;

      if (y == null)
        return 1;

      if (x.ExecuteTime < y.ExecuteTime)
        return -1;

      return x.ExecuteTime > y.ExecuteTime ? 1 : 0;
    }

    #endregion
  }

  /// <summary>
  /// Offers commands scheduling to be executed in a separate thread. Single thread handles all scheduling of all created <see cref="CommandsScheduler"/> + internal commands.
  /// </summary>
  public class CommandsScheduler
  {
    private static CommandsScheduler instance;

    /// <summary>
    /// The monitor command reschedules itself every 10 s; a gap over 15 s (10 s plus 5 s slack), or
    /// time going backwards, counts as a clock change.
    /// </summary>
    private const int monitoringInterval = 10000;
    private const int monitoringAcceptableError = 5000;

    static CommandsScheduler()
    {
      // Creating the singleton starts the scheduler thread through ThreadManager, which marks
      // ThreadManager as running.
      instance = new CommandsScheduler();
    }

    private SimplePriorityQueue<ScheduleItem> queue = new SimplePriorityQueue<ScheduleItem>(new ScheduleItemComparer());
    private readonly AutoResetEvent synchronizationEvent = new AutoResetEvent(false);
    private readonly object syncRoot = new object();

    private DateTime lastKnownTime = DateTime.Now;
    private readonly Stopwatch sinceLastKnownTime = Stopwatch.StartNew();

    private CommandsScheduler()
    {
      ThreadManager.Instance.CreateAndStartThread(ExecutionThread, null, "CommandsScheduler");
      // Starts the self-rescheduling monitor at once, so the queue is never empty and each loop
      // pass runs the clock check.
      AddItem(TimeChangeMonitoring, 0);
    }

    /// <summary>
    /// Instance of command scheduler.
    /// </summary>
    public static CommandsScheduler Instance { get { return instance; } }

    private void TimeChangeMonitoring()
    {
      AddItem(TimeChangeMonitoring, monitoringInterval);
    }

    /// <summary>
    /// Caller must hold syncRoot, since this replaces queue.
    /// </summary>
    private void RescheduleTimesIfNeeded()
    {
      // Must be within synchroscope

      DateTime now = DateTime.Now;

      // For example, with lastKnownTime 12:00:00 and now 12:00:40, interval is 40000 ms, over
      // 15000, so each AfterInterval item moves 30 s later (the gap less the 10 s that really passed).
      // A backwards jump gives a negative interval and moves them earlier.
      double interval = (now - lastKnownTime).TotalMilliseconds;
      if (now < lastKnownTime || interval > monitoringInterval + monitoringAcceptableError)
      {
        Log.Instance.LogWarning(EnglishResources.GetString("Core.Multithreading.TimeChangeDetected", lastKnownTime.ToString(), now.ToString()));

        // Fix time (only for items scheduled after an interval)
        interval -= sinceLastKnownTime.Elapsed.TotalMilliseconds;

        SimplePriorityQueue<ScheduleItem> newQueue = new SimplePriorityQueue<ScheduleItem>(new ScheduleItemComparer());
        while (queue.Count > 0)
        {
          ScheduleItem item = queue.Pop();
          // AtTime items keep their wall-clock target; only relative delays follow the clock
          // shift.
          if (item.ExecuteBehavior == ExecuteBehavior.AfterInterval)
            item.ExecuteTime = item.ExecuteTime.AddMilliseconds(interval);

          newQueue.Push(item);
        }

        queue = newQueue;
      }

      lastKnownTime = now;
      sinceLastKnownTime.Restart();
    }

    /// <summary>
    /// Schedule command to be executed exactly at <paramref name="executeTime"/>.
    /// </summary>
    /// <param name="command">The command to be executed.</param>
    /// <param name="executeTime">The time that the next command should be executed at.</param>
    public void AddItem([NotNull] CommandDelegate command, DateTime executeTime)
    {
      ScheduleItem item = new ScheduleItem(command, executeTime, ExecuteBehavior.AtTime);

      lock (syncRoot)
      {
        queue.Push(item);

        synchronizationEvent.Set();
      }
    }

    /// <summary>
    /// Schedule command to be executed after specific interval.
    /// </summary>
    /// <param name="command">The command to be executed.</param>
    /// <param name="millisecondsFromNow">The number of milliseconds until the command should be executed.</param>
    public void AddItem([NotNull] CommandDelegate command, int millisecondsFromNow)
    {
      // The target is fixed from the clock now; RescheduleTimesIfNeeded later shifts it if the
      // clock jumps.
      ScheduleItem item = new ScheduleItem(command, DateTime.Now.AddMilliseconds(millisecondsFromNow), ExecuteBehavior.AfterInterval);

      lock (syncRoot)
      {
        queue.Push(item);

        synchronizationEvent.Set();
      }
    }

    /// <summary>
    /// Thread that is processing priority queue.
    /// </summary>
    private void ExecutionThread()
    {
      while (ThreadManager.Instance.IsRunning)
      {
        ScheduleItem item = null;
        // Infinite wait is kept only when the queue is empty; otherwise it is replaced by the time
        // until the earliest item.
        TimeSpan sleepTime = new TimeSpan(0, 0, 0, 0, Timeout.Infinite);

        lock (syncRoot)
        {
          if (queue.Count > 0)
          {
            RescheduleTimesIfNeeded();

            // The gap since lastKnownTime also includes normal waits, which stay near 10 s because
            // the monitor item recurs.
            sleepTime = queue.Peek().ExecuteTime - DateTime.Now;
            if (sleepTime.TotalMilliseconds <= 0)
            {
              item = queue.Pop();
            }
            else
            {
              if (sleepTime.TotalMilliseconds < 1)
                sleepTime = new TimeSpan(0, 0, 0, 0, 1); // To avoid effective Thread.Yield()
            }
          }
        }

        // Runs outside the lock so commands can call AddItem. An exception from a command is
        // logged and the loop continues.
        if (item != null)
        {
          try
          {
            item.Command();
          }
          catch (Exception ex)
          {
            Log.Instance.LogWarning("CommandsScheduler: scheduled command failed: {0}", ex);
          }
        }
        else
        {
          // AddItem sets the event so a new earlier item cuts the sleep short; application exit
          // ends the loop.
          if (ThreadManagerWaitHandleHelper.WaitForSignal(synchronizationEvent, sleepTime, false) == ThreadManagerWaitHandleHelper.WaitResult.ApplicationExit)
          {
            Log.Instance.LogDebug("CommandsScheduler: Application closing...");
            return;
          }
        }
      }
    }
  }
}
