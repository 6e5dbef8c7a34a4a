using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	[Implements(new[] { "com.wn.retail.cm.posif.IStandardMethods", "com.wn.retail.cm.posif.ILocalMethods" })]
	public interface LorleRelMethods
		: IStandardMethods, IEndToEndMethods, ILocalMethods
	{
		[HideFromReflection]
		void broadcast(KeyValuePair[] p0);
		
		[HideFromReflection]
		SystemInfo endTransaction(TransactionContext p0, bool p1);
		
		[HideFromReflection]
		string getInterfaceVersion();
		
		[HideFromReflection]
		string getLibraryRevision();
		
		[HideFromReflection]
		JournalCurrencyAmount[] getTotalTransactionVolume(string p0);
		
		[HideFromReflection]
		SystemInfo setBaseLevel(int p0, int p1, int p2);
		
		[HideFromReflection]
		SystemInfo setThresholds(int p0, int p1, Thresholds p2);
		
		[HideFromReflection]
		SystemInfo startDeposit(int p0, CurrencyAmount[] p1, java.util.EnumSet p2, string p3, DenominationCount[] p4);
		
		[HideFromReflection]
		SystemInfo startDepositEx(int p0, int p1, CurrencyAmount[] p2, java.util.EnumSet p3, string p4, DenominationCount[] p5);
		
		[HideFromReflection]
		SystemInfo startDispense(int p0, CurrencyAmount[] p1, DenominationCount[] p2, java.util.EnumSet p3, string p4);
		
		[HideFromReflection]
		SystemInfo startDispenseEx(int p0, int p1, CurrencyAmount[] p2, DenominationCount[] p3, java.util.EnumSet p4, string p5);
		
		[HideFromReflection]
		SystemInfo startCollect(int p0, CurrencyAmount[] p1, DenominationCount[] p2, java.util.EnumSet p3, string p4);
		
		[HideFromReflection]
		SystemInfo startCollectEx(int p0, int p1, int p2, CurrencyAmount[] p3, DenominationCount[] p4, java.util.EnumSet p5, string p6);
		
		[HideFromReflection]
		SystemInfo clearRemovableCassetteCounters(int p0, int p1);
		
		[HideFromReflection]
		SystemInfo unlockRemovableCassette(int p0, int p1);
		
		[HideFromReflection]
		SystemInfo confirmStockChanged(int p0);
		
		[HideFromReflection]
		SystemInfo lockDevice(int p0, bool p1);
		
		[HideFromReflection]
		SystemInfo resetDevice(int p0);
		
		[HideFromReflection]
		SystemInfo accountingCutoff();
		
		[HideFromReflection]
		SystemInfo silentAlarm(int p0);
		
		[HideFromReflection]
		new SystemInfo signOn(string p0, string p1);
		
		[HideFromReflection]
		void disconnect();
		
		[HideFromReflection]
		SystemInfo connect(string p0, int p1, ClientId p2);
		
		[HideFromReflection]
		new SystemInfo signOff();
		
		[HideFromReflection]
		string beginTransaction(TransactionContext p0);
		
		[HideFromReflection]
		SessionInfoData getOtherSessionInfo();
		
		[HideFromReflection]
		SystemConfigurationData getSystemConfiguration();
		
		[HideFromReflection]
		DeviceConfigurationData getDeviceConfiguration(int p0);
		
		[HideFromReflection]
		SystemInfo getSystemInfo();
		
		[HideFromReflection]
		ExtendedSystemInfoData getExtendedSystemInfo();
		
		[HideFromReflection]
		ExtendedDeviceInfoData getExtendedDeviceInfo(int p0);
		
		[HideFromReflection]
		AmountDetail getCassetteContentsByCategory(int p0, int p1, NoteCategory p2);
		
		[HideFromReflection]
		SystemInfo stopDeposit();
		
		[HideFromReflection]
		DepositInfoData getDepositInfo();
		
		[HideFromReflection]
		bool isDispensable(int p0, CurrencyAmount[] p1, DenominationCount[] p2);
		
		[HideFromReflection]
		SystemInfo cancelDelayedDispense();
		
		[HideFromReflection]
		DispenseInfoData getDispenseInfo();
		
		[HideFromReflection]
		CollectInfoData getCollectInfo();
		
		[HideFromReflection]
		bool getSensorStatus(int p0, string p1);
		
		[HideFromReflection]
		JournalEntryData getJournalEntry(long p0);
		
		[HideFromReflection]
		JournalEntryData getJournalEntryMedium(long p0);
		
		[HideFromReflection]
		JournalEntryData getJournalEntryFull(long p0);
		
		[HideFromReflection]
		long getNextJournalEntryId(long p0);
		
		[HideFromReflection]
		long getPrevJournalEntryId(long p0);
		
		[HideFromReflection]
		InkingStatus getInkingStatus(int p0, int p1);
		
		[HideFromReflection]
		ClientId getActiveClientId();
		
		[HideFromReflection]
		ClientStatus getClientStatus();
	}
}
