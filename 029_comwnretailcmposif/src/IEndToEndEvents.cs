using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public interface IEndToEndEvents
	{
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void baseLevelChanged(SystemInfo p0, int p1, int p2, int p3);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void broadcastReceived(SystemInfo p0, KeyValuePair[] p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void collectDone(SystemInfo p0, CollectInfo p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void delayedDispense(SystemInfo p0, DispenseInfo p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void depositDone(SystemInfo p0, DepositInfo p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void depositProgress(SystemInfo p0, DepositInfo p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void deviceStatusChanged(SystemInfo p0, int p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void deviceStockChanged(SystemInfo p0, int p1, AmountDetail p2);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void dispenseDone(SystemInfo p0, DispenseInfo p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void newJournalEntry(SystemInfo p0);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void otherSessionStatusChanged(SystemInfo p0, SessionInfo p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void removableCassetteStatusChanged(SystemInfo p0, int p1, int p2, RemovableCassetteStatus p3);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void sensorStatusChanged(SystemInfo p0, int p1, string p2, bool p3);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void thresholdsChanged(SystemInfo p0, int p1, int p2, Thresholds p3);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void transactionFinished(SystemInfo p0, ClientId p1);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void transactionStarted(SystemInfo p0, ClientId p1);
	}
}
