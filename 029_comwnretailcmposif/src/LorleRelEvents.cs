using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	[Implements(new[] { "com.wn.retail.cm.posif.IStandardEvents", "com.wn.retail.cm.posif.ILocalEvents" })]
	public interface LorleRelEvents
		: IStandardEvents, IEndToEndEvents, ILocalEvents
	{
		[HideFromReflection]
		void baseLevelChanged(SystemInfo p0, int p1, int p2, int p3);
		
		[HideFromReflection]
		void broadcastReceived(SystemInfo p0, KeyValuePair[] p1);
		
		[HideFromReflection]
		void collectDone(SystemInfo p0, CollectInfo p1);
		
		[HideFromReflection]
		void delayedDispense(SystemInfo p0, DispenseInfo p1);
		
		[HideFromReflection]
		void depositDone(SystemInfo p0, DepositInfo p1);
		
		[HideFromReflection]
		void depositProgress(SystemInfo p0, DepositInfo p1);
		
		[HideFromReflection]
		void deviceStatusChanged(SystemInfo p0, int p1);
		
		[HideFromReflection]
		void deviceStockChanged(SystemInfo p0, int p1, AmountDetail p2);
		
		[HideFromReflection]
		void dispenseDone(SystemInfo p0, DispenseInfo p1);
		
		[HideFromReflection]
		void newJournalEntry(SystemInfo p0);
		
		[HideFromReflection]
		void otherSessionStatusChanged(SystemInfo p0, SessionInfo p1);
		
		[HideFromReflection]
		void removableCassetteStatusChanged(SystemInfo p0, int p1, int p2, RemovableCassetteStatus p3);
		
		[HideFromReflection]
		void sensorStatusChanged(SystemInfo p0, int p1, string p2, bool p3);
		
		[HideFromReflection]
		void thresholdsChanged(SystemInfo p0, int p1, int p2, Thresholds p3);
		
		[HideFromReflection]
		void transactionFinished(SystemInfo p0, ClientId p1);
		
		[HideFromReflection]
		void transactionStarted(SystemInfo p0, ClientId p1);
		
		[HideFromReflection]
		new void disconnected();
	}
}
