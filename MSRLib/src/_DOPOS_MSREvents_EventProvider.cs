/*
 * Adding a handler to any of the five events calls Advise, which finds the connection point on
 * first use, gives the handler a new sink, advises it and records the sink with its cookie.
 * Removing a handler calls Unadvise, which unadvises and drops the first sink holding an equal
 * delegate for that event. Dispose unadvises all remaining sinks. All three share the sink list
 * and the connection point, and each locks on the provider itself.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;

namespace MSRLib
{
	/// <summary>
	/// Connects the .NET events of _DOPOS_MSREvents_Event to a control object's connection point:
	/// each handler gets its own _DOPOS_MSREvents_SinkHelper, advised to the control object.
	/// </summary>
	public sealed class _DOPOS_MSREvents_EventProvider : _DOPOS_MSREvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;
		private IConnectionPoint m_ConnectionPoint;
		private ArrayList m_aEventSinkHelpers = new ArrayList();

		public _DOPOS_MSREvents_EventProvider(object pointContainer)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)pointContainer;
		}

		private void Advise(Action<_DOPOS_MSREvents_SinkHelper> setDelegate)
		{
			lock (this)
			{
				// One connection point, looked up for the _DOPOS_MSREvents interface, serves all
				// five events.
				if (m_ConnectionPoint == null)
				{
					Guid iid = typeof(_DOPOS_MSREvents).GUID;
					m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
				}
				_DOPOS_MSREvents_SinkHelper sink = new _DOPOS_MSREvents_SinkHelper();
				setDelegate(sink);
				// The cookie is kept on the sink because only that cookie can later disconnect
				// this sink.
				m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
				m_aEventSinkHelpers.Add(sink);
			}
		}

		private void Unadvise(Func<_DOPOS_MSREvents_SinkHelper, bool> isSink)
		{
			lock (this)
			{
				foreach (_DOPOS_MSREvents_SinkHelper sink in m_aEventSinkHelpers)
				{
					if (isSink(sink))
					{
						m_ConnectionPoint.Unadvise(sink.m_dwCookie);
						m_aEventSinkHelpers.Remove(sink);
						// Returning right after Remove is needed, because continuing a foreach
						// over a modified ArrayList throws; a handler with no matching sink is
						// simply ignored.
						return;
					}
				}
			}
		}

		public event _DOPOS_MSREvents_DataEventEventHandler DataEvent
		{
			add { Advise(sink => sink.m_DataEventDelegate = value); }
			remove { Unadvise(sink => sink.m_DataEventDelegate == value); }
		}

		public event _DOPOS_MSREvents_DirectIOEventEventHandler DirectIOEvent
		{
			add { Advise(sink => sink.m_DirectIOEventDelegate = value); }
			remove { Unadvise(sink => sink.m_DirectIOEventDelegate == value); }
		}

		public event _DOPOS_MSREvents_ErrorEventEventHandler ErrorEvent
		{
			add { Advise(sink => sink.m_ErrorEventDelegate = value); }
			remove { Unadvise(sink => sink.m_ErrorEventDelegate == value); }
		}

		public event _DOPOS_MSREvents_OutputCompleteEventEventHandler OutputCompleteEvent
		{
			add { Advise(sink => sink.m_OutputCompleteEventDelegate = value); }
			remove { Unadvise(sink => sink.m_OutputCompleteEventDelegate == value); }
		}

		public event _DOPOS_MSREvents_StatusUpdateEventEventHandler StatusUpdateEvent
		{
			add { Advise(sink => sink.m_StatusUpdateEventDelegate = value); }
			remove { Unadvise(sink => sink.m_StatusUpdateEventDelegate == value); }
		}

		public void Dispose()
		{
			lock (this)
			{
				foreach (_DOPOS_MSREvents_SinkHelper sink in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sink.m_dwCookie);
				// Cleared only after the loop, for the same reason; once Dispose has run, later
				// removes find nothing.
				m_aEventSinkHelpers.Clear();
			}
		}
	}
}
