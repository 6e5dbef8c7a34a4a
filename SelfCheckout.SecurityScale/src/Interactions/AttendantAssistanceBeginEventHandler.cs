/*
 * Adapts the engine's handler interface for attendant assistance events. It casts each event and
 * forwards it to the shared weight reconciling handler, and the busy and idle callbacks go unused.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityScale.Events;
using System;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class AttendantAssistanceBeginEventHandler : IEventHandler
    {
        private readonly WeightReconcilingEventHandler realHandler;

        public AttendantAssistanceBeginEventHandler(WeightReconcilingEventHandler realHandler)
        {
            this.realHandler = realHandler;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            // Relies on dispatch by EventType; an event of any other type makes this cast throw.
            realHandler.Handle((AttendantAssistanceBeginEvent) eventToHandle);
        }

        public Type EventType => typeof(AttendantAssistanceBeginEvent);
    }
}
