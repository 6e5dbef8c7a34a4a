/*
 * Engine event that closes a weight reconcile. It has no payload, only a fixed name and a fixed
 * log text.
 */
using SelfCheckout.Engine.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class WeightReconcileEndEvent : IEvent
	{
		public string EventName => nameof(WeightReconcileEndEvent);
		public string AdditionalLogInfo => $"End Weight Reconcile";
	}
}
