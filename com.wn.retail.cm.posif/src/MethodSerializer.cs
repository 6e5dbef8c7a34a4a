/*
 * Client-side stubs that turn each interface method into one request/response exchange over an
 * IChannel. Every call writes the operation name with outgoingCall, then writes the arguments in a
 * fixed order, then calls switchDirection to start reading the reply. The reply is read as an
 * error slot first: handleRemoteException reads a SerializableMethodException and throws if one is
 * present. Only after that is the typed result read, and endCall closes the exchange. Any
 * ChannelException raised along the way is rethrown as a MethodException, so callers see one
 * exception type. broadcast is the one exchange that writes without reading a reply.
 */
using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// Implements four interfaces by forwarding every method to the channel with the same pattern.
	/// Its only state is the channel field, so every method works on that one stream.
	/// </summary>
	internal sealed class MethodSerializer : java.lang.Object, IWireMethods, IStandardMethods, IEndToEndMethods, ISpecialMethods
	{
		/// <summary>
		/// Used by every method for both writing the request and reading the reply; the class puts
		/// no lock around it.
		/// </summary>
		private readonly IChannel ch;

		internal MethodSerializer(IChannel ch)
		{
			this.ch = ch;
		}

		/// <summary>
		/// Reads the leading error slot of a reply and must run right after switchDirection and
		/// before the result is read, because the slot comes first in every reply. A null object
		/// means the remote call succeeded and the method returns normally, so the caller goes on
		/// to read its result.
		/// </summary>
		private void handleRemoteException()
		{
			try
			{
				// ClassLiteral gives the Java class object that tells getObject which type to
				// read; the cast relies on the channel returning that type or null.
				SerializableMethodException exception = (SerializableMethodException)ch.getObject(ClassLiteral<SerializableMethodException>.Value);
				if (exception != null)
				{
					// The remote failure is wrapped, so the caller gets a MethodException carrying
					// the deserialized remote exception.
					throw new MethodException(exception);
				}
			}
			catch (ChannelException e)
			{
				// A channel failure while reading the error slot surfaces as the same
				// MethodException type as a remote error.
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Sends the name string, then the client id object, and reads a RemoteConnectResponse
		/// rather than a SystemInfo.
		/// </summary>
		public RemoteConnectResponse remoteConnect(string name, ClientId clientId)
		{
			try
			{
				// The operation name is written first and is what selects the remote operation, so
				// it must match the method name the other end expects.
				ch.outgoingCall("remoteConnect");
				ch.putString(name);
				ch.putObject(clientId);
				// Ends the request part; everything written before this line forms the arguments,
				// everything read after it is the reply.
				ch.switchDirection();
				// If this throws, the lines below are skipped, so neither the result is read nor
				// endCall reached for this exchange.
				this.handleRemoteException();
				RemoteConnectResponse result = (RemoteConnectResponse)ch.getObject(ClassLiteral<RemoteConnectResponse>.Value);
				// endCall runs only after the result has been fully read, closing the exchange on
				// the success path.
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				// Wraps transport errors from any step of the exchange, whether writing arguments,
				// switching direction or reading the reply.
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Writes the user id and then the password as two strings in that order.
		/// </summary>
		public SystemInfo signOn(string userId, string password)
		{
			try
			{
				ch.outgoingCall("signOn");
				ch.putString(userId);
				ch.putString(password);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Takes no arguments, so switchDirection follows straight after the operation name.
		/// </summary>
		public SystemInfo signOff()
		{
			try
			{
				ch.outgoingCall("signOff");
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Unlike most calls here, the reply body is a plain string read with getString rather than
		/// an object.
		/// </summary>
		public string beginTransaction(TransactionContext context)
		{
			try
			{
				ch.outgoingCall("beginTransaction");
				ch.putObject(context);
				ch.switchDirection();
				this.handleRemoteException();
				string result = ch.getString();
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The context object is written before the commit flag; swapping them would change what is
		/// sent on the wire.
		/// </summary>
		public SystemInfo endTransaction(TransactionContext context, bool commit)
		{
			try
			{
				ch.outgoingCall("endTransaction");
				ch.putObject(context);
				ch.putBoolean(commit);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// getArray is given the element class, and its result is cast to an array of that element
		/// type.
		/// </summary>
		public JournalCurrencyAmount[] getTotalTransactionVolume(string transactionId)
		{
			try
			{
				ch.outgoingCall("getTotalTransactionVolume");
				ch.putString(transactionId);
				ch.switchDirection();
				this.handleRemoteException();
				JournalCurrencyAmount[] result = (JournalCurrencyAmount[])ch.getArray(ClassLiteral<JournalCurrencyAmount>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SessionInfoData getOtherSessionInfo()
		{
			try
			{
				ch.outgoingCall("getOtherSessionInfo");
				ch.switchDirection();
				this.handleRemoteException();
				SessionInfoData result = (SessionInfoData)ch.getObject(ClassLiteral<SessionInfoData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Argument-less query: name, switch, error check, then a single SystemConfigurationData
		/// object.
		/// </summary>
		public SystemConfigurationData getSystemConfiguration()
		{
			try
			{
				ch.outgoingCall("getSystemConfiguration");
				ch.switchDirection();
				this.handleRemoteException();
				SystemConfigurationData result = (SystemConfigurationData)ch.getObject(ClassLiteral<SystemConfigurationData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The device id goes out as an int via putInt.
		/// </summary>
		public DeviceConfigurationData getDeviceConfiguration(int deviceId)
		{
			try
			{
				ch.outgoingCall("getDeviceConfiguration");
				ch.putInt(deviceId);
				ch.switchDirection();
				this.handleRemoteException();
				DeviceConfigurationData result = (DeviceConfigurationData)ch.getObject(ClassLiteral<DeviceConfigurationData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Writes device id, cassette id, then the thresholds object, in that order.
		/// </summary>
		public SystemInfo setThresholds(int deviceId, int cassetteId, Thresholds thresholds)
		{
			try
			{
				ch.outgoingCall("setThresholds");
				ch.putInt(deviceId);
				ch.putInt(cassetteId);
				ch.putObject(thresholds);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Three ints in order: device id, cassette id, level; all use putInt so their positions
		/// alone tell them apart.
		/// </summary>
		public SystemInfo setBaseLevel(int deviceId, int cassetteId, int level)
		{
			try
			{
				ch.outgoingCall("setBaseLevel");
				ch.putInt(deviceId);
				ch.putInt(cassetteId);
				ch.putInt(level);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The reply is an enum constant read with getEnum and cast to ClientStatus.
		/// </summary>
		public ClientStatus remoteGetClientStatus()
		{
			try
			{
				ch.outgoingCall("remoteGetClientStatus");
				ch.switchDirection();
				this.handleRemoteException();
				ClientStatus result = (ClientStatus)ch.getEnum(ClassLiteral<ClientStatus>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo getSystemInfo()
		{
			try
			{
				ch.outgoingCall("getSystemInfo");
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public ExtendedSystemInfoData getExtendedSystemInfo()
		{
			try
			{
				ch.outgoingCall("getExtendedSystemInfo");
				ch.switchDirection();
				this.handleRemoteException();
				ExtendedSystemInfoData result = (ExtendedSystemInfoData)ch.getObject(ClassLiteral<ExtendedSystemInfoData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public ExtendedDeviceInfoData getExtendedDeviceInfo(int deviceId)
		{
			try
			{
				ch.outgoingCall("getExtendedDeviceInfo");
				ch.putInt(deviceId);
				ch.switchDirection();
				this.handleRemoteException();
				ExtendedDeviceInfoData result = (ExtendedDeviceInfoData)ch.getObject(ClassLiteral<ExtendedDeviceInfoData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The category is written with putEnum after the two ints; the reply is an AmountDetail
		/// object.
		/// </summary>
		public AmountDetail getCassetteContentsByCategory(int deviceId, int cassetteId, NoteCategory category)
		{
			try
			{
				ch.outgoingCall("getCassetteContentsByCategory");
				ch.putInt(deviceId);
				ch.putInt(cassetteId);
				ch.putEnum(category);
				ch.switchDirection();
				this.handleRemoteException();
				AmountDetail result = (AmountDetail)ch.getObject(ClassLiteral<AmountDetail>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Order on the wire is device id, amounts array, options enum set, reference string, then
		/// denominations array.
		/// </summary>
		public SystemInfo startDeposit(int deviceId, CurrencyAmount[] amounts, java.util.EnumSet options, string reference, DenominationCount[] denominations)
		{
			try
			{
				ch.outgoingCall("startDeposit");
				ch.putInt(deviceId);
				ch.putArray(amounts);
				ch.putEnumSet(options);
				ch.putString(reference);
				ch.putArray(denominations);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Same as startDeposit except that unitId is inserted right after deviceId.
		/// </summary>
		public SystemInfo startDepositEx(int deviceId, int unitId, CurrencyAmount[] amounts, java.util.EnumSet options, string reference, DenominationCount[] denominations)
		{
			try
			{
				ch.outgoingCall("startDepositEx");
				ch.putInt(deviceId);
				ch.putInt(unitId);
				ch.putArray(amounts);
				ch.putEnumSet(options);
				ch.putString(reference);
				ch.putArray(denominations);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo stopDeposit()
		{
			try
			{
				ch.outgoingCall("stopDeposit");
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Polls deposit state with no arguments and reads a DepositInfoData object.
		/// </summary>
		public DepositInfoData getDepositInfo()
		{
			try
			{
				ch.outgoingCall("getDepositInfo");
				ch.switchDirection();
				this.handleRemoteException();
				DepositInfoData result = (DepositInfoData)ch.getObject(ClassLiteral<DepositInfoData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Writes device id, amounts, denominations and reads a boolean reply with getBoolean.
		/// </summary>
		public bool isDispensable(int deviceId, CurrencyAmount[] amounts, DenominationCount[] denominations)
		{
			try
			{
				ch.outgoingCall("isDispensable");
				ch.putInt(deviceId);
				ch.putArray(amounts);
				ch.putArray(denominations);
				ch.switchDirection();
				this.handleRemoteException();
				bool result = ch.getBoolean();
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The argument order differs from startDeposit: denominations follow amounts here, and
		/// options and reference come last.
		/// </summary>
		public SystemInfo startDispense(int deviceId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference)
		{
			try
			{
				ch.outgoingCall("startDispense");
				ch.putInt(deviceId);
				ch.putArray(amounts);
				ch.putArray(denominations);
				ch.putEnumSet(options);
				ch.putString(reference);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Same order as startDispense with unitId added directly after deviceId.
		/// </summary>
		public SystemInfo startDispenseEx(int deviceId, int unitId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference)
		{
			try
			{
				ch.outgoingCall("startDispenseEx");
				ch.putInt(deviceId);
				ch.putInt(unitId);
				ch.putArray(amounts);
				ch.putArray(denominations);
				ch.putEnumSet(options);
				ch.putString(reference);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// No arguments; reads the SystemInfo reply like the other control calls.
		/// </summary>
		public SystemInfo cancelDelayedDispense()
		{
			try
			{
				ch.outgoingCall("cancelDelayedDispense");
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public DispenseInfoData getDispenseInfo()
		{
			try
			{
				ch.outgoingCall("getDispenseInfo");
				ch.switchDirection();
				this.handleRemoteException();
				DispenseInfoData result = (DispenseInfoData)ch.getObject(ClassLiteral<DispenseInfoData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Uses the same argument order as startDispense: device id, amounts, denominations,
		/// options, reference.
		/// </summary>
		public SystemInfo startCollect(int deviceId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference)
		{
			try
			{
				ch.outgoingCall("startCollect");
				ch.putInt(deviceId);
				ch.putArray(amounts);
				ch.putArray(denominations);
				ch.putEnumSet(options);
				ch.putString(reference);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Writes device, source and target ids as three ints before the amounts, denominations,
		/// options and reference.
		/// </summary>
		public SystemInfo startCollectEx(int deviceId, int sourceId, int targetId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference)
		{
			try
			{
				ch.outgoingCall("startCollectEx");
				ch.putInt(deviceId);
				ch.putInt(sourceId);
				ch.putInt(targetId);
				ch.putArray(amounts);
				ch.putArray(denominations);
				ch.putEnumSet(options);
				ch.putString(reference);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public CollectInfoData getCollectInfo()
		{
			try
			{
				ch.outgoingCall("getCollectInfo");
				ch.switchDirection();
				this.handleRemoteException();
				CollectInfoData result = (CollectInfoData)ch.getObject(ClassLiteral<CollectInfoData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Device id then cassette id, both as ints, with a SystemInfo reply.
		/// </summary>
		public SystemInfo clearRemovableCassetteCounters(int deviceId, int cassetteId)
		{
			try
			{
				ch.outgoingCall("clearRemovableCassetteCounters");
				ch.putInt(deviceId);
				ch.putInt(cassetteId);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo unlockRemovableCassette(int deviceId, int cassetteId)
		{
			try
			{
				ch.outgoingCall("unlockRemovableCassette");
				ch.putInt(deviceId);
				ch.putInt(cassetteId);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo confirmStockChanged(int deviceId)
		{
			try
			{
				ch.outgoingCall("confirmStockChanged");
				ch.putInt(deviceId);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The locked flag is written as a boolean after the device id.
		/// </summary>
		public SystemInfo lockDevice(int deviceId, bool locked)
		{
			try
			{
				ch.outgoingCall("lockDevice");
				ch.putInt(deviceId);
				ch.putBoolean(locked);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo resetDevice(int deviceId)
		{
			try
			{
				ch.outgoingCall("resetDevice");
				ch.putInt(deviceId);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Writes the device id and sensor name string, then reads the boolean status.
		/// </summary>
		public bool getSensorStatus(int deviceId, string sensorName)
		{
			try
			{
				ch.outgoingCall("getSensorStatus");
				ch.putInt(deviceId);
				ch.putString(sensorName);
				ch.switchDirection();
				this.handleRemoteException();
				bool result = ch.getBoolean();
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// The three journal entry calls send the same long id and read the same type; only the
		/// operation name differs.
		/// </summary>
		public JournalEntryData getJournalEntry(long entryId)
		{
			try
			{
				ch.outgoingCall("getJournalEntry");
				ch.putLong(entryId);
				ch.switchDirection();
				this.handleRemoteException();
				JournalEntryData result = (JournalEntryData)ch.getObject(ClassLiteral<JournalEntryData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public JournalEntryData getJournalEntryMedium(long entryId)
		{
			try
			{
				ch.outgoingCall("getJournalEntryMedium");
				ch.putLong(entryId);
				ch.switchDirection();
				this.handleRemoteException();
				JournalEntryData result = (JournalEntryData)ch.getObject(ClassLiteral<JournalEntryData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public JournalEntryData getJournalEntryFull(long entryId)
		{
			try
			{
				ch.outgoingCall("getJournalEntryFull");
				ch.putLong(entryId);
				ch.switchDirection();
				this.handleRemoteException();
				JournalEntryData result = (JournalEntryData)ch.getObject(ClassLiteral<JournalEntryData>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo accountingCutoff()
		{
			try
			{
				ch.outgoingCall("accountingCutoff");
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Both the id sent and the id returned are longs, written with putLong and read with
		/// getLong.
		/// </summary>
		public long getNextJournalEntryId(long entryId)
		{
			try
			{
				ch.outgoingCall("getNextJournalEntryId");
				ch.putLong(entryId);
				ch.switchDirection();
				this.handleRemoteException();
				long result = ch.getLong();
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Mirrors getNextJournalEntryId with a different operation name.
		/// </summary>
		public long getPrevJournalEntryId(long entryId)
		{
			try
			{
				ch.outgoingCall("getPrevJournalEntryId");
				ch.putLong(entryId);
				ch.switchDirection();
				this.handleRemoteException();
				long result = ch.getLong();
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		public SystemInfo silentAlarm(int deviceId)
		{
			try
			{
				ch.outgoingCall("silentAlarm");
				ch.putInt(deviceId);
				ch.switchDirection();
				this.handleRemoteException();
				SystemInfo result = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// Reads an InkingStatus through getObject, not getEnum, unlike remoteGetClientStatus.
		/// </summary>
		public InkingStatus getInkingStatus(int deviceId, int cassetteId)
		{
			try
			{
				ch.outgoingCall("getInkingStatus");
				ch.putInt(deviceId);
				ch.putInt(cassetteId);
				ch.switchDirection();
				this.handleRemoteException();
				InkingStatus result = (InkingStatus)ch.getObject(ClassLiteral<InkingStatus>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// No arguments; the reply is a ClientId object.
		/// </summary>
		public ClientId getActiveClientId()
		{
			try
			{
				ch.outgoingCall("getActiveClientId");
				ch.switchDirection();
				this.handleRemoteException();
				ClientId result = (ClientId)ch.getObject(ClassLiteral<ClientId>.Value);
				ch.endCall();
				return result;
			}
			catch (ChannelException e)
			{
				throw new MethodException(e);
			}
		}

		/// <summary>
		/// One-way call: it writes the values array and closes the exchange without switching
		/// direction or reading a reply.
		/// </summary>
		public void broadcast(KeyValuePair[] values)
		{
			try
			{
				ch.outgoingCall("broadcast");
				ch.putArray(values);
				// endCall follows the write directly, so no remote error slot is read and
				// handleRemoteException is not involved.
				ch.endCall();
			}
			catch (ChannelException e)
			{
				// Only channel failures while writing can surface here; a remote failure has no
				// reply through which to reach the caller.
				throw new MethodException(e);
			}
		}
	}
}
