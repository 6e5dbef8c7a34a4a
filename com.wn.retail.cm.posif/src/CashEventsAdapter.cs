/*
 * Gives event listeners a base to extend: each callback declared here has an empty virtual body,
 * so a subclass overrides only the events it needs and the rest are quietly ignored. The class is
 * abstract and holds no state, so it cannot be created directly and subclasses share nothing
 * through it. Because it implements LorleRelEvents, an instance of any subclass can be passed
 * wherever that listener type is expected.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// Implements names the interface by its Java name so IKVM's runtime also reports it as
	/// implemented.
	/// </summary>
	[Implements(new[] { "com.wn.retail.cm.posif.LorleRelEvents" })]
	public abstract class CashEventsAdapter : java.lang.Object, LorleRelEvents
	{
		// Does no setup, so a subclass constructor has nothing to chain to beyond the base object.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public CashEventsAdapter() 
		{
		}
		
		// The default handler returns at once and throws nothing; an EventException can only come
		// from an override.
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void baseLevelChanged(SystemInfo systemInfo, int device, int item, int baseLevel) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void collectDone(SystemInfo systemInfo, CollectInfo collectInfo) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void delayedDispense(SystemInfo systemInfo, DispenseInfo dispenseInfo) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void depositDone(SystemInfo systemInfo, DepositInfo depositInfo) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void depositProgress(SystemInfo systemInfo, DepositInfo depositInfo) 
		{
		}
		
		// status arrives as a bare int, and the adapter never looks at it.
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void deviceStatusChanged(SystemInfo systemInfo, int status) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void deviceStockChanged(SystemInfo systemInfo, int device, AmountDetail stock) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void dispenseDone(SystemInfo systemInfo, DispenseInfo dispenseInfo) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void newJournalEntry(SystemInfo systemInfo) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void otherSessionStatusChanged(SystemInfo systemInfo, SessionInfo sessionInfo) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void removableCassetteStatusChanged(SystemInfo systemInfo, int device, int cassette, RemovableCassetteStatus status) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void sensorStatusChanged(SystemInfo systemInfo, int sensor, string name, bool state) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void thresholdsChanged(SystemInfo systemInfo, int device, int item, Thresholds thresholds) 
		{
		}
		
		// Unlike the other callbacks it takes no SystemInfo and declares no EventException.
		public virtual void disconnected() 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void broadcastReceived(SystemInfo systemInfo, KeyValuePair[] values) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void transactionFinished(SystemInfo systemInfo, ClientId clientId) 
		{
		}
		
		// Takes the same pair of arguments as transactionFinished.
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void transactionStarted(SystemInfo systemInfo, ClientId clientId) 
		{
		}
	}
}
