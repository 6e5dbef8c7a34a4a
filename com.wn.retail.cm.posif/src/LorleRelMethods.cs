/*
 * Gathers the standard, end-to-end and local method interfaces into one client-side type. It
 * covers connection and sign-on, transactions, deposit, dispense and collect, device and cassette
 * control, configuration and status queries, and journal browsing. Most operations return a
 * SystemInfo, the same type each event callback receives first. Members carry HideFromReflection
 * like those of LorleRelEvents, and none declares a checked exception here.
 */
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	[Implements(new[] { "com.wn.retail.cm.posif.IStandardMethods", "com.wn.retail.cm.posif.ILocalMethods" })]
	public interface LorleRelMethods
		: IStandardMethods, IEndToEndMethods, ILocalMethods
	{
		// Sends KeyValuePair entries; broadcastReceived takes the same array type on the event
		// side.
		[HideFromReflection]
		void broadcast(KeyValuePair[] values);
		
		// Takes the same TransactionContext type as beginTransaction, plus a bool commit flag.
		[HideFromReflection]
		SystemInfo endTransaction(TransactionContext context, bool commit);
		
		[HideFromReflection]
		string getInterfaceVersion();
		
		[HideFromReflection]
		string getLibraryRevision();
		
		[HideFromReflection]
		JournalCurrencyAmount[] getTotalTransactionVolume(string transactionId);
		
		[HideFromReflection]
		SystemInfo setBaseLevel(int deviceId, int cassetteId, int baseLevel);
		
		[HideFromReflection]
		SystemInfo setThresholds(int deviceId, int cassetteId, Thresholds thresholds);
		
		// Each Ex variant adds a cassetteId after deviceId and otherwise keeps the same arguments
		// in the same order. Deposit puts denominations last, while dispense and collect put them
		// before options.
		[HideFromReflection]
		SystemInfo startDeposit(int deviceId, CurrencyAmount[] amounts, java.util.EnumSet options, string reference, DenominationCount[] denominations);
		
		[HideFromReflection]
		SystemInfo startDepositEx(int deviceId, int cassetteId, CurrencyAmount[] amounts, java.util.EnumSet options, string reference, DenominationCount[] denominations);
		
		[HideFromReflection]
		SystemInfo startDispense(int deviceId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference);
		
		[HideFromReflection]
		SystemInfo startDispenseEx(int deviceId, int cassetteId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference);
		
		[HideFromReflection]
		SystemInfo startCollect(int deviceId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference);
		
		// startCollectEx takes both a source cassetteId and a targetCassetteId.
		[HideFromReflection]
		SystemInfo startCollectEx(int deviceId, int cassetteId, int targetCassetteId, CurrencyAmount[] amounts, DenominationCount[] denominations, java.util.EnumSet options, string reference);
		
		[HideFromReflection]
		SystemInfo clearRemovableCassetteCounters(int deviceId, int cassetteId);
		
		[HideFromReflection]
		SystemInfo unlockRemovableCassette(int deviceId, int cassetteId);
		
		[HideFromReflection]
		SystemInfo confirmStockChanged(int deviceId);
		
		[HideFromReflection]
		SystemInfo lockDevice(int deviceId, bool locked);
		
		[HideFromReflection]
		SystemInfo resetDevice(int deviceId);
		
		[HideFromReflection]
		SystemInfo accountingCutoff();
		
		[HideFromReflection]
		SystemInfo silentAlarm(int deviceId);
		
		// signOn and signOff are marked new because an inherited interface already declares them.
		[HideFromReflection]
		new SystemInfo signOn(string userId, string password);
		
		[HideFromReflection]
		void disconnect();
		
		// connect takes the host, the port and the caller's ClientId and, like most members,
		// returns a SystemInfo.
		[HideFromReflection]
		SystemInfo connect(string host, int port, ClientId clientId);
		
		[HideFromReflection]
		new SystemInfo signOff();
		
		// Returns a string, and getTotalTransactionVolume takes a string transactionId.
		[HideFromReflection]
		string beginTransaction(TransactionContext context);
		
		[HideFromReflection]
		SessionInfoData getOtherSessionInfo();
		
		[HideFromReflection]
		SystemConfigurationData getSystemConfiguration();
		
		[HideFromReflection]
		DeviceConfigurationData getDeviceConfiguration(int deviceId);
		
		[HideFromReflection]
		SystemInfo getSystemInfo();
		
		[HideFromReflection]
		ExtendedSystemInfoData getExtendedSystemInfo();
		
		[HideFromReflection]
		ExtendedDeviceInfoData getExtendedDeviceInfo(int deviceId);
		
		[HideFromReflection]
		AmountDetail getCassetteContentsByCategory(int deviceId, int cassetteId, NoteCategory category);
		
		[HideFromReflection]
		SystemInfo stopDeposit();
		
		[HideFromReflection]
		DepositInfoData getDepositInfo();
		
		// isDispensable takes the same device, amounts and denominations as startDispense but
		// returns only a bool.
		[HideFromReflection]
		bool isDispensable(int deviceId, CurrencyAmount[] amounts, DenominationCount[] denominations);
		
		[HideFromReflection]
		SystemInfo cancelDelayedDispense();
		
		[HideFromReflection]
		DispenseInfoData getDispenseInfo();
		
		[HideFromReflection]
		CollectInfoData getCollectInfo();
		
		[HideFromReflection]
		bool getSensorStatus(int deviceId, string sensorName);
		
		// The three journal getters share the entryId parameter and the JournalEntryData result.
		// getNextJournalEntryId and getPrevJournalEntryId each take an id and return another, so a
		// caller can step through the journal one entry at a time.
		[HideFromReflection]
		JournalEntryData getJournalEntry(long entryId);
		
		[HideFromReflection]
		JournalEntryData getJournalEntryMedium(long entryId);
		
		[HideFromReflection]
		JournalEntryData getJournalEntryFull(long entryId);
		
		[HideFromReflection]
		long getNextJournalEntryId(long entryId);
		
		[HideFromReflection]
		long getPrevJournalEntryId(long entryId);
		
		[HideFromReflection]
		InkingStatus getInkingStatus(int deviceId, int cassetteId);
		
		[HideFromReflection]
		ClientId getActiveClientId();
		
		[HideFromReflection]
		ClientStatus getClientStatus();
	}
}
