/*
 * Declares the event callbacks a listener receives, each with a SystemInfo first and
 * event-specific data after it. Each callback may throw EventException. LorleRelEvents extends
 * this interface, and CashEventsAdapter gives each of these callbacks an empty default.
 */
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public interface IEndToEndEvents
	{
		/// <summary>
		/// device and item locate the change as two ints, and the level itself arrives as a third
		/// int.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void baseLevelChanged(SystemInfo systemInfo, int device, int item, int baseLevel);
		
		/// <summary>
		/// values is the KeyValuePair array carried by the broadcast; LorleRelMethods.broadcast
		/// takes the same array type.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void broadcastReceived(SystemInfo systemInfo, KeyValuePair[] values);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void collectDone(SystemInfo systemInfo, CollectInfo collectInfo);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void delayedDispense(SystemInfo systemInfo, DispenseInfo dispenseInfo);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void depositDone(SystemInfo systemInfo, DepositInfo depositInfo);
		
		/// <summary>
		/// depositProgress and depositDone take the same DepositInfo type.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void depositProgress(SystemInfo systemInfo, DepositInfo depositInfo);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void deviceStatusChanged(SystemInfo systemInfo, int status);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void deviceStockChanged(SystemInfo systemInfo, int device, AmountDetail stock);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void dispenseDone(SystemInfo systemInfo, DispenseInfo dispenseInfo);
		
		/// <summary>
		/// Carries only the SystemInfo; no entry data comes with it.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void newJournalEntry(SystemInfo systemInfo);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void otherSessionStatusChanged(SystemInfo systemInfo, SessionInfo sessionInfo);
		
		/// <summary>
		/// The cassette is identified by device and cassette ints, with its state as a
		/// RemovableCassetteStatus.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void removableCassetteStatusChanged(SystemInfo systemInfo, int device, int cassette, RemovableCassetteStatus status);
		
		/// <summary>
		/// The sensor arrives both as a number and by name, with its state as a bool;
		/// getSensorStatus in LorleRelMethods looks a sensor up by name.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void sensorStatusChanged(SystemInfo systemInfo, int sensor, string name, bool state);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void thresholdsChanged(SystemInfo systemInfo, int device, int item, Thresholds thresholds);
		
		/// <summary>
		/// The two transaction events take the same arguments, a SystemInfo and a ClientId.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void transactionFinished(SystemInfo systemInfo, ClientId clientId);
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void transactionStarted(SystemInfo systemInfo, ClientId clientId);
	}
}
