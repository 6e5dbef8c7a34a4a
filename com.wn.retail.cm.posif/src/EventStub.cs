/*
 * Passes each device event it receives, unchanged, to a client handler. The remoteConnected event
 * goes to the manager's special-event side, and every other event goes to the standard handler.
 * Each relay opens a user-event section on the manager, calls the handler, and closes the section
 * in a finally block, so a close follows only an open that succeeded. When the debug flag was set
 * at construction, each relay logs the call and its arguments before dispatch, then logs a
 * completion marker or the exception text with an "S-" or "U-" prefix. Every EventException is
 * rethrown after logging, so the caller sees the same failure.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 109


namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// Sealed relay that implements the wire interface and the three handler interfaces. Every
	/// field is fixed at construction and no state is kept between calls, so each relay depends
	/// only on its arguments and the shared manager.
	/// </summary>
	[Implements(new string[]{"com.wn.retail.cm.posif.IWireEvents"})]
	[Modifiers(Modifiers.Super)]
	internal sealed class EventStub : java.lang.Object, IWireEvents, IStandardEvents, IEndToEndEvents, ISpecialEvents
	{
		// One level is used for every message this class writes. The same level is the threshold
		// that the logger's own level is compared against when the debug flag is computed. It is
		// assigned once, in the static constructor.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static ILog.LogLevel DEBUG_LEVEL;
		// Target for every relayed event except remoteConnected.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IStandardEvents standard;
		// The manager seen as a special-event handler. Only remoteConnected is delivered through
		// this field, and it is the same object as mgr.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ISpecialEvents special;
		// The same manager seen as client helpers. It supplies the beginUserEvent/endUserEvent
		// pair that brackets every relay in this class.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IClientHelpers mgr;
		// Used only through log, and so always at DEBUG_LEVEL.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ILog logger;
		// Computed once in the constructor, so later changes to the logger's level do not turn
		// this class's logging on or off. Every relay checks it before building strings or calling
		// log.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool debug;
		
		
		[LineNumberTable(new byte[]{159, 157, 136, 103, 103, 103, 103, 124})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EventStub(IStandardEvents standard, ClientManager manager, ILog logger)
		{
			this.standard = standard;
			// The one ClientManager argument is stored under two interface types, so special and
			// mgr always refer to the same object.
			this.special = manager;
			this.mgr = manager;
			this.logger = logger;
			// Enum compareTo orders values by declaration position. The flag is true when the
			// logger's current level is declared at or after DEBUG_LEVEL in ILog.LogLevel. For
			// example, if the logger is at DEBUG_LEVEL itself, compareTo returns 0 and debug
			// becomes true.
			this.debug = logger.getLevel().compareTo((java.lang.Enum) EventStub.DEBUG_LEVEL) >= 0;
		}
		
		
		[LineNumberTable(new byte[]{159, 168, 116})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void log(string format, params object[] args)
		{
			// Does not check the debug flag itself, so every relay tests the flag before calling
			// here.
			this.logger.log(EventStub.DEBUG_LEVEL, format, args);
		}
		
		
		[LineNumberTable(new byte[]{159, 148, 10})]
		static EventStub()
		{
			// Runs before any instance is built, so the constructor always compares against an
			// assigned level.
			EventStub.DEBUG_LEVEL = ILog.LogLevel.DEBUG;
		}
		
		
		// Relays a connection notice to the special-event side. This is the only relay that passes
		// true to beginUserEvent; every other relay passes false.
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[LineNumberTable(new byte[]
		{
			159, 173, 136, 102, 104, 250, 69, 159, 
			1, 129, 104, 154, 231, 69, 140, 104, 
			255, 1, 75, 107, 238, 54, 129, 104, 
			154, 199, 107, 33, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void remoteConnected(SystemInfo systemInfo)
		{
			// Argument text is built only when debug is on, so a disabled logger costs no string
			// work. StringBuffer.append of a null object writes "null", so a null systemInfo logs
			// as "remoteConnected(null)...".
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				this.log("remoteConnected(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			// The open sits outside the try/finally that closes the section. If beginUserEvent
			// throws, endUserEvent is never called, which keeps every close paired with an open
			// that succeeded.
			try
			{
				this.mgr.beginUserEvent(true);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				// A bare throw passes on the original exception with its stack, and the handler is
				// never reached.
				throw;
			}
			try
			{
				// Reached only after the section opened successfully.
				this.special.remoteConnected(systemInfo);
				if (this.debug)
				{
					// Logged only when the handler returns normally; "...()" completes the "..."
					// line written before dispatch.
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				// Only EventException is logged here. Any other exception skips this block but
				// still passes through the finally, so the section closes without a log line.
				throw;
			}
			finally
			{
				// Closes the section on normal return, on EventException and on any other
				// exception alike.
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a session status change to the standard handler, using the same bracketing and
		// logging as remoteConnected but opening the section with false.
		[LineNumberTable(new byte[]
		{
			22, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void otherSessionStatusChanged(SystemInfo systemInfo, SessionInfo sessionInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				// Arguments are joined with ", " so the log reads like an argument list, e.g.
				// "otherSessionStatusChanged(<systemInfo>, <sessionInfo>)...".
				stringBuffer.append(", ");
				stringBuffer.append((object) sessionInfo);
				this.log("otherSessionStatusChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				// Opened with false, as in every relay except remoteConnected.
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				// When the open fails, the standard handler is never called for this event.
				throw;
			}
			try
			{
				this.standard.otherSessionStatusChanged(systemInfo, sessionInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				// The failure is logged with the "U-" prefix, which separates a handler failure
				// from a failed open.
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a threshold change for one item of one device to the standard handler.
		[LineNumberTable(new byte[]
		{
			65, 139, 102, 104, 108, 104, 108, 104, 
			108, 105, 250, 69, 159, 1, 129, 104, 
			154, 231, 69, 144, 104, 255, 1, 75, 107, 
			238, 54, 129, 104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void thresholdsChanged(SystemInfo systemInfo, int device, int item, Thresholds thresholds)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				// The int overload of append writes a decimal number. With device 2 and item 5 the
				// log reads "thresholdsChanged(<systemInfo>, 2, 5, <thresholds>)...".
				stringBuffer.append(device);
				stringBuffer.append(", ");
				stringBuffer.append(item);
				stringBuffer.append(", ");
				stringBuffer.append((object) thresholds);
				this.log("thresholdsChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// All four arguments reach the handler unchanged, in the order received.
				this.standard.thresholdsChanged(systemInfo, device, item, thresholds);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				// Runs even if the handler throws something other than EventException.
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a base-level change for one item of one device. All three int arguments are
		// logged as decimals, so a baseLevel of 0 appears as "0".
		[LineNumberTable(new byte[]
		{
			112, 139, 102, 104, 108, 104, 108, 104, 
			108, 105, 250, 69, 159, 1, 129, 104, 
			154, 231, 69, 144, 104, 255, 1, 75, 107, 
			238, 54, 129, 104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void baseLevelChanged(SystemInfo systemInfo, int device, int item, int baseLevel)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append(device);
				stringBuffer.append(", ");
				stringBuffer.append(item);
				stringBuffer.append(", ");
				stringBuffer.append(baseLevel);
				this.log("baseLevelChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// Called only after beginUserEvent(false) returned normally.
				this.standard.baseLevelChanged(systemInfo, device, item, baseLevel);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				// Every opened section is closed here before the method returns or the exception
				// leaves.
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a deposit progress report. Each call opens and closes its own user-event section,
		// and no state is kept between calls.
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[LineNumberTable(new byte[]
		{
			160, 95, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void depositProgress(SystemInfo systemInfo, DepositInfo depositInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) depositInfo);
				this.log("depositProgress(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// An EventException from the handler is logged, when debug is on, and rethrown to
				// the caller.
				this.standard.depositProgress(systemInfo, depositInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays the completion of a deposit to the standard handler, with the same open, dispatch
		// and close order as the other relays.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 138, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		public void depositDone(SystemInfo systemInfo, DepositInfo depositInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) depositInfo);
				this.log("depositDone(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// The same DepositInfo reference received here is handed on.
				this.standard.depositDone(systemInfo, depositInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a dispense that was delayed to the standard handler.
		[LineNumberTable(new byte[]
		{
			160, 181, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void delayedDispense(SystemInfo systemInfo, DispenseInfo dispenseInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) dispenseInfo);
				this.log("delayedDispense(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// Not reached when beginUserEvent failed; that failure is logged with the "S-"
				// prefix instead.
				this.standard.delayedDispense(systemInfo, dispenseInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays the completion of a dispense to the standard handler.
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[LineNumberTable(new byte[]
		{
			160, 224, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void dispenseDone(SystemInfo systemInfo, DispenseInfo dispenseInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) dispenseInfo);
				this.log("dispenseDone(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// A normal return produces the "...()" line, and the finally then closes the
				// section.
				this.standard.dispenseDone(systemInfo, dispenseInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays the completion of a collection to the standard handler.
		[LineNumberTable(new byte[]
		{
			161, 11, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void collectDone(SystemInfo systemInfo, CollectInfo collectInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) collectInfo);
				this.log("collectDone(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// The handler sees the CollectInfo exactly as received.
				this.standard.collectDone(systemInfo, collectInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a device status change. The status int is logged as a number, so status 3 gives
		// "deviceStatusChanged(<systemInfo>, 3)...".
		[LineNumberTable(new byte[]
		{
			161, 54, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void deviceStatusChanged(SystemInfo systemInfo, int status)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append(status);
				this.log("deviceStatusChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// The int status is passed on as received.
				this.standard.deviceStatusChanged(systemInfo, status);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a stock change for one device to the standard handler.
		[LineNumberTable(new byte[]
		{
			161, 97, 136, 102, 104, 108, 104, 108, 
			104, 250, 69, 159, 1, 129, 104, 154, 
			231, 69, 142, 104, 255, 1, 75, 107, 238, 
			54, 129, 104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void deviceStockChanged(SystemInfo systemInfo, int device, AmountDetail stock)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append(device);
				stringBuffer.append(", ");
				// The AmountDetail is written through its own string form, or as "null" when it is
				// absent.
				stringBuffer.append((object) stock);
				this.log("deviceStockChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				this.standard.deviceStockChanged(systemInfo, device, stock);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a sensor change. Only this relay transforms an argument for the log: the name
		// goes through Formatter.quote.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[LineNumberTable(new byte[]
		{
			159, 14, 67, 139, 102, 104, 108, 104, 
			108, 109, 108, 104, 250, 69, 159, 1, 
			129, 104, 154, 231, 69, 143, 104, 255, 
			2, 75, 107, 239, 54, 129, 104, 154, 199, 
			107, 33, 139
		})]
		public void sensorStatusChanged(SystemInfo systemInfo, int sensor, string name, bool state)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append(sensor);
				stringBuffer.append(", ");
				// Only the log text uses the quoted form; the handler below receives the name as
				// passed in.
				stringBuffer.append(Formatter.quote(name));
				stringBuffer.append(", ");
				// The boolean append overload writes "true" or "false".
				stringBuffer.append(state);
				this.log("sensorStatusChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// Arguments go on in their received order: sensor number, raw name, state.
				this.standard.sensorStatusChanged(systemInfo, sensor, name, state);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a status change of one cassette in one device. Device and cassette are logged as
		// decimals ahead of the status object.
		[LineNumberTable(new byte[]
		{
			161, 189, 139, 102, 104, 108, 104, 108, 
			104, 108, 105, 250, 69, 159, 1, 129, 
			104, 154, 231, 69, 144, 104, 255, 1, 75, 
			107, 238, 54, 129, 104, 154, 199, 107, 
			33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void removableCassetteStatusChanged(SystemInfo systemInfo, int device, int cassette, RemovableCassetteStatus status)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append(device);
				stringBuffer.append(", ");
				stringBuffer.append(cassette);
				stringBuffer.append(", ");
				stringBuffer.append((object) status);
				this.log("removableCassetteStatusChanged(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// Reached only after the section opened.
				this.standard.removableCassetteStatusChanged(systemInfo, device, cassette, status);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a new-journal-entry notice. Like remoteConnected it carries only systemInfo, but
		// it opens the section with false and goes to the standard handler.
		[LineNumberTable(new byte[]
		{
			161, 236, 136, 102, 104, 250, 69, 159, 
			1, 129, 104, 154, 231, 69, 140, 104, 
			255, 1, 75, 107, 238, 54, 129, 104, 154, 
			199, 107, 33, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		public void newJournalEntry(SystemInfo systemInfo)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				this.log("newJournalEntry(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// The notice itself carries no entry data; only systemInfo is forwarded.
				this.standard.newJournalEntry(systemInfo);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays the start of a transaction for a client to the standard handler.
		[LineNumberTable(new byte[]
		{
			162, 21, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		public void transactionStarted(SystemInfo systemInfo, ClientId clientId)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) clientId);
				this.log("transactionStarted(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// The ClientId is forwarded as received.
				this.standard.transactionStarted(systemInfo, clientId);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays the end of a transaction for a client; logging and bracketing are the same as for
		// transactionStarted.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			162, 64, 136, 102, 104, 108, 104, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		public void transactionFinished(SystemInfo systemInfo, ClientId clientId)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				stringBuffer.append((object) clientId);
				this.log("transactionFinished(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				this.standard.transactionFinished(systemInfo, clientId);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				// Closes the section whether or not the handler finished normally.
				this.mgr.endUserEvent();
			}
		}
		
		
		// Relays a broadcast of key/value pairs to the standard handler.
		[Throws(new string[]{"com.wn.retail.cm.posif.EventException"})]
		[LineNumberTable(new byte[]
		{
			162, 107, 136, 102, 104, 108, 109, 250, 
			69, 159, 1, 129, 104, 154, 231, 69, 
			141, 104, 255, 1, 75, 107, 238, 54, 129, 
			104, 154, 199, 107, 33, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void broadcastReceived(SystemInfo systemInfo, KeyValuePair[] values)
		{
			if (this.debug)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append((object) systemInfo);
				stringBuffer.append(", ");
				// Arrays.toString lists each element's string form in brackets, writes "[]" for an
				// empty array and "null" for a null one. So an empty broadcast logs as
				// "broadcastReceived(<systemInfo>, [])...".
				stringBuffer.append(java.util.Arrays.toString((object[]) values));
				this.log("broadcastReceived(%s)...", new object[]
				{
					stringBuffer.toString()
				});
			}
			try
			{
				this.mgr.beginUserEvent(false);
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...S-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			try
			{
				// The array reference is handed on as received.
				this.standard.broadcastReceived(systemInfo, values);
				if (this.debug)
				{
					this.log("...()", new object[0]);
				}
			}
			catch (EventException ex)
			{
				if (this.debug)
				{
					this.log("...U-EventException: %s", new object[]
					{
						ex.toString()
					});
				}
				throw;
			}
			finally
			{
				// Ends the last relay's section the same way as every other relay, keeping opens
				// and closes balanced.
				this.mgr.endUserEvent();
			}
		}
	}
}
