/*
 * Turns an incoming event name into a call on a listener. At construction, reflection collects
 * every method of this class whose name starts with the handler prefix and maps the rest of each
 * name to that method. deserialize looks up the name, invokes the matching handler, then ends the
 * call on the channel. Each handler reads its parameters from the channel in a fixed order,
 * switches the channel's direction, calls the listener, and writes back any EventException in a
 * serializable wrapper. Unknown names and failed invocations surface as a ChannelException with a
 * protocol error.
 */
using System;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;
using java.util;

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// Handlers are private and reached only through reflection, so renaming one changes the event
	/// name it answers to.
	/// </summary>
	internal sealed class EventDeserializer : java.lang.Object, IDeserialize
	{
		internal EventDeserializer(IChannel channel, IWireEvents stub)
		{
			// The map must exist before populateFunctionMap fills it.
			this.fmap = new HashMap();
			this.ch = channel;
			this.stub = stub;
			this.populateFunctionMap();
		}

		private void populateFunctionMap()
		{
			Method[] methods;
			try
			{
				// getDeclaredMethods returns methods declared on this class, private ones
				// included, and takes the shared caller ID in its IKVM form.
				methods = java.lang.Object.instancehelper_getClass(this).getDeclaredMethods(GetCallerId());
			}
			catch (SecurityException)
			{
				throw new RuntimeException("ClientSession: cannot obtain declared events");
			}
			int length = HANDLER_PREFIX.Length;
			for (int i = 0; i < methods.Length; i++)
			{
				Method method = methods[i];
				string name = method.getName();
				// Ordinal comparison keeps matching independent of culture; for example
				// "event__depositDone" loses its 7 prefix characters and is stored under
				// "depositDone".
				if (name.StartsWith(HANDLER_PREFIX, StringComparison.Ordinal))
				{
					// deserialize, populateFunctionMap and GetCallerId lack the prefix and are
					// never mapped, so they cannot be reached by an event name.
					this.fmap.put(name.Substring(length), method);
				}
			}
		}

		public void deserialize(string eventName)
		{
			// Lookup is by exact, case-sensitive name; a name with no handler falls through to the
			// protocol error at the end.
			if (this.fmap.containsKey(eventName))
			{
				Method method = (Method)this.fmap.get(eventName);
				try
				{
					// Handlers take no arguments, so the argument array is empty; each handler
					// reads its own parameters from the channel.
					method.invoke(this, new object[0], GetCallerId());
				}
				catch (InvocationTargetException ex)
				{
					System.Exception target = ex.getTargetException();
					// The exact-type check means only a plain ChannelException is rethrown
					// unchanged; any other failure, a ChannelException subclass included, becomes
					// a protocol error.
					if (target.GetType() == typeof(ChannelException))
					{
						throw (ChannelException)target;
					}
					throw new ChannelException(ChannelException.Error.SERIALIZATION_ERROR);
				}
				catch (IllegalAccessException)
				{
					throw new ChannelException(ChannelException.Error.SERIALIZATION_ERROR);
				}
				// endCall is reached only when the handler returns normally; every exception path
				// skips it.
				this.ch.endCall();
				return;
			}
			throw new ChannelException(ChannelException.Error.SERIALIZATION_ERROR);
		}

		private void event__remoteConnected()
		{
			// Reads must follow the order in which the server writes the parameters, or every
			// later value is misread.
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			// The direction switch comes after all reads and before the listener call, so that an
			// error written below travels back to the server.
			this.ch.switchDirection();
			try
			{
				this.stub.remoteConnected(systemInfo);
			}
			catch (EventException e)
			{
				// Only EventException is caught here; any other exception from the listener leaves
				// the handler and becomes a protocol error in deserialize. When the listener
				// succeeds, nothing is written back.
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__otherSessionStatusChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			SessionInfo sessionInfo = (SessionInfo)this.ch.getObject(ClassLiteral<SessionInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.otherSessionStatusChanged(systemInfo, sessionInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__thresholdsChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			// The two integers are read in wire order and passed to the listener in that same
			// order.
			int device = this.ch.getInt();
			int item = this.ch.getInt();
			Thresholds thresholds = (Thresholds)this.ch.getObject(ClassLiteral<Thresholds>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.thresholdsChanged(systemInfo, device, item, thresholds);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__baseLevelChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			// Three integers follow the system info, each passed on in the order read.
			int device = this.ch.getInt();
			int item = this.ch.getInt();
			int baseLevel = this.ch.getInt();
			this.ch.switchDirection();
			try
			{
				this.stub.baseLevelChanged(systemInfo, device, item, baseLevel);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__depositProgress()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			DepositInfo depositInfo = (DepositInfo)this.ch.getObject(ClassLiteral<DepositInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.depositProgress(systemInfo, depositInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__depositDone()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			DepositInfo depositInfo = (DepositInfo)this.ch.getObject(ClassLiteral<DepositInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.depositDone(systemInfo, depositInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__delayedDispense()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			DispenseInfo dispenseInfo = (DispenseInfo)this.ch.getObject(ClassLiteral<DispenseInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.delayedDispense(systemInfo, dispenseInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__dispenseDone()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			DispenseInfo dispenseInfo = (DispenseInfo)this.ch.getObject(ClassLiteral<DispenseInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.dispenseDone(systemInfo, dispenseInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__collectDone()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			CollectInfo collectInfo = (CollectInfo)this.ch.getObject(ClassLiteral<CollectInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.collectDone(systemInfo, collectInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__deviceStatusChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			// One integer follows the system info before the direction switch.
			int status = this.ch.getInt();
			this.ch.switchDirection();
			try
			{
				this.stub.deviceStatusChanged(systemInfo, status);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__deviceStockChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			int device = this.ch.getInt();
			AmountDetail amountDetail = (AmountDetail)this.ch.getObject(ClassLiteral<AmountDetail>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.deviceStockChanged(systemInfo, device, amountDetail);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__sensorStatusChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			int sensor = this.ch.getInt();
			// The string and boolean are read after the integer, matching the listener's parameter
			// order.
			string name = this.ch.getString();
			bool status = this.ch.getBoolean();
			this.ch.switchDirection();
			try
			{
				this.stub.sensorStatusChanged(systemInfo, sensor, name, status);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__removableCassetteStatusChanged()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			int device = this.ch.getInt();
			int cassette = this.ch.getInt();
			// The cassette status arrives as an enum value and is read with getEnum rather than
			// getObject.
			RemovableCassetteStatus removableCassetteStatus = (RemovableCassetteStatus)this.ch.getEnum(ClassLiteral<RemovableCassetteStatus>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.removableCassetteStatusChanged(systemInfo, device, cassette, removableCassetteStatus);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__newJournalEntry()
		{
			// This event carries only the system info.
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.newJournalEntry(systemInfo);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__transactionStarted()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			ClientId clientId = (ClientId)this.ch.getObject(ClassLiteral<ClientId>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.transactionStarted(systemInfo, clientId);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__transactionFinished()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			ClientId clientId = (ClientId)this.ch.getObject(ClassLiteral<ClientId>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.transactionFinished(systemInfo, clientId);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private void event__broadcastReceived()
		{
			SystemInfo systemInfo = (SystemInfo)this.ch.getObject(ClassLiteral<SystemInfo>.Value);
			// The array is read with its element class so the channel can build a typed
			// KeyValuePair array.
			KeyValuePair[] values = (KeyValuePair[])this.ch.getArray(ClassLiteral<KeyValuePair>.Value);
			this.ch.switchDirection();
			try
			{
				this.stub.broadcastReceived(systemInfo, values);
			}
			catch (EventException e)
			{
				this.ch.putObject(new SerializableEventException(e));
			}
		}

		private static CallerID GetCallerId()
		{
			// The caller ID is created on first use and then reused by every instance.
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		/// <summary>
		/// The prefix both selects handler methods and is stripped to form the event name.
		/// </summary>
		private const string HANDLER_PREFIX = "event__";

		/// <summary>
		/// The channel supplies parameters, takes replies and marks the end of each call.
		/// </summary>
		private readonly IChannel ch;

		/// <summary>
		/// The listener that receives each decoded event.
		/// </summary>
		private readonly IWireEvents stub;

		/// <summary>
		/// Maps an event name string to the Method that handles it; it is filled once in the
		/// constructor and only read afterwards.
		/// </summary>
		private readonly Map fmap;

		private static CallerID callerId;

		/// <summary>
		/// An empty CallerID implementation, used only as the value handed to the reflection calls.
		/// </summary>
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
