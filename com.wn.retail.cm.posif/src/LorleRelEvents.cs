/*
 * Gathers the standard, end-to-end and local event interfaces into one listener type, which
 * CashEventsAdapter implements. Each member is redeclared here with HideFromReflection, so IKVM's
 * Java-side reflection shows the inherited declarations rather than these copies. From .NET, a
 * single LorleRelEvents reference is still enough to reach every callback.
 */
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	[Implements(new[] { "com.wn.retail.cm.posif.IStandardEvents", "com.wn.retail.cm.posif.ILocalEvents" })]
	public interface LorleRelEvents
		: IStandardEvents, IEndToEndEvents, ILocalEvents
	{
		[HideFromReflection]
		void baseLevelChanged(SystemInfo systemInfo, int device, int item, int baseLevel);
		
		[HideFromReflection]
		void broadcastReceived(SystemInfo systemInfo, KeyValuePair[] values);
		
		[HideFromReflection]
		void collectDone(SystemInfo systemInfo, CollectInfo collectInfo);
		
		[HideFromReflection]
		void delayedDispense(SystemInfo systemInfo, DispenseInfo dispenseInfo);
		
		[HideFromReflection]
		void depositDone(SystemInfo systemInfo, DepositInfo depositInfo);
		
		[HideFromReflection]
		void depositProgress(SystemInfo systemInfo, DepositInfo depositInfo);
		
		[HideFromReflection]
		void deviceStatusChanged(SystemInfo systemInfo, int status);
		
		[HideFromReflection]
		void deviceStockChanged(SystemInfo systemInfo, int device, AmountDetail stock);
		
		[HideFromReflection]
		void dispenseDone(SystemInfo systemInfo, DispenseInfo dispenseInfo);
		
		[HideFromReflection]
		void newJournalEntry(SystemInfo systemInfo);
		
		[HideFromReflection]
		void otherSessionStatusChanged(SystemInfo systemInfo, SessionInfo sessionInfo);
		
		[HideFromReflection]
		void removableCassetteStatusChanged(SystemInfo systemInfo, int device, int cassette, RemovableCassetteStatus status);
		
		[HideFromReflection]
		void sensorStatusChanged(SystemInfo systemInfo, int sensor, string name, bool state);
		
		[HideFromReflection]
		void thresholdsChanged(SystemInfo systemInfo, int device, int item, Thresholds thresholds);
		
		[HideFromReflection]
		void transactionFinished(SystemInfo systemInfo, ClientId clientId);
		
		[HideFromReflection]
		void transactionStarted(SystemInfo systemInfo, ClientId clientId);
		
		// disconnected is marked new because an inherited interface already declares it; unlike
		// the other callbacks it carries no SystemInfo.
		[HideFromReflection]
		new void disconnected();
	}
}
