using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	[Implements(new[] { "com.wn.retail.cm.posif.LorleRelEvents" })]
	public abstract class CashEventsAdapter : java.lang.Object, LorleRelEvents
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public CashEventsAdapter() 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void baseLevelChanged(SystemInfo arg0, int arg1, int arg2, int arg3) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void collectDone(SystemInfo arg0, CollectInfo arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void delayedDispense(SystemInfo arg0, DispenseInfo arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void depositDone(SystemInfo arg0, DepositInfo arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void depositProgress(SystemInfo arg0, DepositInfo arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void deviceStatusChanged(SystemInfo arg0, int arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void deviceStockChanged(SystemInfo arg0, int arg1, AmountDetail arg2) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void dispenseDone(SystemInfo arg0, DispenseInfo arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void newJournalEntry(SystemInfo arg0) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void otherSessionStatusChanged(SystemInfo arg0, SessionInfo arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void removableCassetteStatusChanged(SystemInfo arg0, int arg1, int arg2, RemovableCassetteStatus arg3) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void sensorStatusChanged(SystemInfo arg0, int arg1, string arg2, bool arg3) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void thresholdsChanged(SystemInfo arg0, int arg1, int arg2, Thresholds arg3) 
		{
		}
		
		public virtual void disconnected() 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void broadcastReceived(SystemInfo arg0, KeyValuePair[] arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void transactionFinished(SystemInfo arg0, ClientId arg1) 
		{
		}
		
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		public virtual void transactionStarted(SystemInfo arg0, ClientId arg1) 
		{
		}
	}
}
