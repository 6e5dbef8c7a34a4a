/*
 * Adapts the engine's IEventHandler contract to WeightReconcilingEventHandler for end events.
 * EventType names WeightReconcileEndEvent, and Handle forwards each event to it.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Events;
using System;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class WeightReconcileEndEventHandler : IEventHandler
    {
        private readonly WeightReconcilingEventHandler realHandler;

        public WeightReconcileEndEventHandler(WeightReconcilingEventHandler realHandler)
        {
            this.realHandler = realHandler;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            // The direct cast throws InvalidCastException for any other event type; the busy and
            // idle callbacks are not used.
            realHandler.Handle((WeightReconcileEndEvent)eventToHandle);
        }

        public Type EventType
        {
            get { return typeof(WeightReconcileEndEvent); }
        }
    }
}
