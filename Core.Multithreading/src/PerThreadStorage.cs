namespace Core.Multithreading
{
  using System.Collections;
  using System.Diagnostics;
  using System.Threading;

  /// <summary>
  /// Holds objects per thread basis.
  /// </summary>
  /// <remarks>
  /// Prefer thread-static members over this class.
  /// </remarks>
  public class PerThreadStorage
  {
    private Hashtable objects = new Hashtable();

    /// <summary>
    /// Object storage. Allows access only from thread context.
    /// </summary>
    public object Value
    {
      // Keyed by thread name, so two threads with the same name share one slot. ThreadManager
      // names its threads with unique counters.
      get
      {
        Debug.Assert(Thread.CurrentThread.Name != null, "Cannot access PerThreadStorage from thread without name!");

        lock (this)
        {
          return objects[Thread.CurrentThread.Name];
        }
      }

      set
      {
        Debug.Assert(Thread.CurrentThread.Name != null, "Cannot access PerThreadStorage from thread without name!");

        lock (this)
        {
          // Assigning null removes the entry, so storage does not grow with finished threads that
          // cleared it.
          if (value == null)
          {
            objects.Remove(Thread.CurrentThread.Name);

            return;
          }

          objects[Thread.CurrentThread.Name] = value;
        }
      }
    }
  }
}
