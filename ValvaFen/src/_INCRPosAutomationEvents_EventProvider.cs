/*
 * Bridges .NET delegates to the COM connection point of the automation component's event
 * interface. The first add calls Init to look up the connection point on the wrapped container.
 * Each add then creates its own sink helper, advises it to get a cookie, stores the handler and
 * cookie on it, and keeps it in a shared list. A remove finds the first helper holding an equal
 * delegate and unadvises its cookie; when that helper was the last one, it releases the connection
 * point so the next add starts over. All four methods lock on the instance, so the list and the
 * connection point always change together.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;

namespace ValvaFen
{
	internal sealed partial class _INCRPosAutomationEvents_EventProvider : _INCRPosAutomationEvents_Event, IDisposable
	{
		/// <summary>
		/// Cast in the constructor and used only by Init to look up the connection point.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one sink helper per subscribed delegate. It is null until the first add and again
		/// after the last remove, and it is set or cleared together with m_ConnectionPoint.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// A null value here is what makes the next add call Init.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			IConnectionPoint point = null;
			// The interface ID passed to FindConnectionPoint to select the event interface's
			// connection point.
			Guid gUID = new Guid(new byte[16]
			{
				86,
				121,
				32,
				239,
				56,
				92,
				27,
				72,
				181,
				142,
				76,
				221,
				26,
				3,
				242,
				81
			});
			m_ConnectionPointContainer.FindConnectionPoint(ref gUID, out point);
			m_ConnectionPoint = point;
			// Creates a fresh list, since the last remove set the previous one to null.
			m_aEventSinkHelpers = new ArrayList();
		}

		public _INCRPosAutomationEvents_EventProvider(object container)
		{
			// The cast throws InvalidCastException here if the object is not a connection point
			// container, instead of failing at the first add.
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}

		public void add_OnCommand(_INCRPosAutomationEvents_OnCommandEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				// lockTaken lets the finally block exit the monitor only if Enter actually
				// acquired it.
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_INCRPosAutomationEvents_SinkHelper _INCRPosAutomationEvents_SinkHelper = new _INCRPosAutomationEvents_SinkHelper();
				int pdwCookie = 0;
				// Every call advises a separate sink and gets its own cookie, so adding the same
				// delegate twice produces two callbacks per event.
				m_ConnectionPoint.Advise(_INCRPosAutomationEvents_SinkHelper, out pdwCookie);
				_INCRPosAutomationEvents_SinkHelper.m_dwCookie = pdwCookie;
				_INCRPosAutomationEvents_SinkHelper.m_OnCommandDelegate = handler;
				m_aEventSinkHelpers.Add(_INCRPosAutomationEvents_SinkHelper);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		public void remove_OnCommand(_INCRPosAutomationEvents_OnCommandEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (m_aEventSinkHelpers != null)
				{
					// count is read before RemoveAt, so count <= 1 below means the matched helper
					// was the only one. For example, with one OnCommand and one ReadyStateChange
					// helper, count is 2 and the connection stays open.
					int count = m_aEventSinkHelpers.Count;
					int num = 0;
					if (num < count)
					{
						_INCRPosAutomationEvents_SinkHelper _INCRPosAutomationEvents_SinkHelper;
						do
						{
							_INCRPosAutomationEvents_SinkHelper = (_INCRPosAutomationEvents_SinkHelper)m_aEventSinkHelpers[num];
							// Helpers created for the other event have a null delegate here and
							// are skipped. Delegate Equals matches on the same target and method.
							if (_INCRPosAutomationEvents_SinkHelper.m_OnCommandDelegate != null && _INCRPosAutomationEvents_SinkHelper.m_OnCommandDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(num);
								m_ConnectionPoint.Unadvise(_INCRPosAutomationEvents_SinkHelper.m_dwCookie);
								// Releases the COM connection point and clears both fields,
								// returning the provider to its not-connected state.
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								// Only the first matching subscription is removed per call.
								break;
							}
							num++;
						}
						while (num < count);
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		public void add_ReadyStateChange(_INCRPosAutomationEvents_ReadyStateChangeEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_INCRPosAutomationEvents_SinkHelper _INCRPosAutomationEvents_SinkHelper = new _INCRPosAutomationEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(_INCRPosAutomationEvents_SinkHelper, out pdwCookie);
				_INCRPosAutomationEvents_SinkHelper.m_dwCookie = pdwCookie;
				_INCRPosAutomationEvents_SinkHelper.m_ReadyStateChangeDelegate = handler;
				m_aEventSinkHelpers.Add(_INCRPosAutomationEvents_SinkHelper);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Mirrors remove_OnCommand, but matches on m_ReadyStateChangeDelegate.
		/// </summary>
		public void remove_ReadyStateChange(_INCRPosAutomationEvents_ReadyStateChangeEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					int num = 0;
					if (num < count)
					{
						_INCRPosAutomationEvents_SinkHelper _INCRPosAutomationEvents_SinkHelper;
						do
						{
							_INCRPosAutomationEvents_SinkHelper = (_INCRPosAutomationEvents_SinkHelper)m_aEventSinkHelpers[num];
							if (_INCRPosAutomationEvents_SinkHelper.m_ReadyStateChangeDelegate != null && _INCRPosAutomationEvents_SinkHelper.m_ReadyStateChangeDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(num);
								m_ConnectionPoint.Unadvise(_INCRPosAutomationEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							num++;
						}
						while (num < count);
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		public void Dispose()
		{
			// Calls the class's own Finalize directly. SuppressFinalize then keeps the runtime
			// from running the finalizer a second time.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
}
