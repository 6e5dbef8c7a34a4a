/*
 * Adapts a delegate to IEventHandler for one event type. The event service passes the event
 * straight to the delegate, and the busy and idle callbacks are never used.
 */
using System;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class CustomizableEventHandler : IEventHandler
    {
        private readonly Action<IEvent> handleEvent;

        public CustomizableEventHandler(Type eventType, Action<IEvent> handleEvent)
        {
            this.handleEvent = handleEvent;
            EventType = eventType;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            handleEvent(eventToHandle);
        }

        public Type EventType { get; }
    }
}
