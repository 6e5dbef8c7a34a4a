using System;
using System.Collections.Generic;
using Core.Multithreading;
using Core.Tools;
using Core.Types;

namespace CashRegister.Engine.Events
{
	/// <summary>
	/// A message for the main loop, with its data.
	/// </summary>
	public class Event
	{
		public Event(string message, object data)
		{
			Message = message;
			Data = data;
		}

		public string Message { get; private set; }

		public object Data { get; private set; }

		public void LogEvent()
		{
			Log.Instance.LogDebug("Event: {0} {1}", Message, Data);
		}

		public override string ToString()
		{
			return Message;
		}
	}

	/// <summary>
	/// Handles events before the states get them (e.g. a display device).
	/// </summary>
	public interface IEventHandler
	{
		/// <returns>true when the event was handled</returns>
		bool Handle(Event e);
	}

	/// <summary>
	/// Thrown by EventQueue.GetEvent when the waiting was interrupted by LeaveGetEvent.
	/// </summary>
	public class EventQueueLeavingException : Exception
	{
	}

	/// <summary>
	/// The main loop's events, put from any thread and taken by the main loop.
	/// </summary>
	public class EventQueue : Singleton<EventQueue>
	{
		private readonly Queue<Event> events = new Queue<Event>();
		private readonly System.Threading.AutoResetEvent signal = new System.Threading.AutoResetEvent(false);
		private bool leaving;

		private EventQueue()
		{
			// A loop waiting for an event is let go when the application shuts down.
			ThreadManager.Instance.ShutdownEvent += LeaveGetEvent;
		}

		public void PutEvent(Event e)
		{
			lock (events)
				events.Enqueue(e);
			signal.Set();
		}

		/// <summary>
		/// Waits for the next event; a pending LeaveGetEvent makes it throw EventQueueLeavingException instead.
		/// </summary>
		public Event GetEvent()
		{
			while (true)
			{
				lock (events)
				{
					if (leaving)
					{
						leaving = false;
						throw new EventQueueLeavingException();
					}
					if (events.Count > 0)
						return events.Dequeue();
				}
				signal.WaitOne();
			}
		}

		/// <summary>
		/// Interrupts the current (or the next) GetEvent.
		/// </summary>
		public void LeaveGetEvent()
		{
			lock (events)
				leaving = true;
			signal.Set();
		}
	}

	/// <summary>
	/// Told by the main loop when it waits for an event and when it takes one; nothing observes it.
	/// </summary>
	public class EventObserverManager : Singleton<EventObserverManager>
	{
		private EventObserverManager()
		{
		}

		public void NotifyOnBeforeGetEvent()
		{
		}

		public void NotifyOnGetEventObservers(Event e)
		{
		}
	}

	/// <summary>
	/// Named application events (e.g. ChangeState); they go to the debug log.
	/// </summary>
	public class EventManager : Singleton<EventManager>
	{
		private EventManager()
		{
		}

		public void InvokeEvent(string name, object data)
		{
			Log.Instance.LogDebug("{0}: {1}", name, data);
		}
	}

	/// <summary>
	/// Takes the events that neither the handlers nor the states handled.
	/// </summary>
	public class UnmatchedEventsDispatcher : Singleton<UnmatchedEventsDispatcher>
	{
		private UnmatchedEventsDispatcher()
		{
		}

		public void DispatchEvent(Event e)
		{
			Log.Instance.LogWarning("Unhandled event: {0}", e.Message);
		}
	}
}
