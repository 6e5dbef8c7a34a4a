/*
 * Event with no data that marks the end of weight reconciling; it supplies only a name and log
 * text.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.SecurityScale.Events
{
    internal class WeightReconcileEndEvent : IEvent
    {
        public string EventName => "WeightReconcileEndEvent";

        public string AdditionalLogInfo => "End Weight Reconcile";
    }
}
