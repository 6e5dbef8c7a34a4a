/*
 * Defines the callback through which a watchdog reports connection changes: the implementer
 * receives one Event per change in watchdogEvent. Event is a Java-style enum with CONNECTED,
 * DISCONNECTED and CLOSED at ordinals 0 to 2, created once in its static constructor.
 */
using System;
using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	public interface IWatchdogMonitor
	{
		void watchdogEvent(Event monitorEvent);

		[Serializable]
		public sealed class Event : java.lang.Enum
		{
			internal static Event connected;

			internal static Event disconnected;

			internal static Event closed;

			private static Event[] allValues;

			private Event(string name, int ordinal) : base(name, ordinal)
			{
				GC.KeepAlive(this);
			}

			static Event()
			{
				Event.connected = new Event("CONNECTED", 0);
				Event.disconnected = new Event("DISCONNECTED", 1);
				Event.closed = new Event("CLOSED", 2);
				Event.allValues = new Event[]
				{
					Event.connected,
					Event.disconnected,
					Event.closed
				};
			}

			/// <summary>
			/// Returns a copy, so callers cannot change the order of the shared allValues.
			/// </summary>
			public static Event[] values()
			{
				return (Event[])Event.allValues.Clone();
			}

			public static Event valueOf(string name)
			{
				return (Event)java.lang.Enum.valueOf(ClassLiteral<Event>.Value, name);
			}

			public static Event CONNECTED
			{
				get
				{
					return Event.connected;
				}
			}

			public static Event DISCONNECTED
			{
				get
				{
					return Event.disconnected;
				}
			}

			public static Event CLOSED
			{
				get
				{
					return Event.closed;
				}
			}

			[Serializable]
			public enum __Enum
			{
				CONNECTED,
				DISCONNECTED,
				CLOSED
			}
		}
	}
}
