/*
 * Root of the visitor-dispatched events, stamped with local time when constructed.
 */
using System;
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.Events
{
    public abstract class SelfCheckoutEvent
    {
        protected SelfCheckoutEvent()
        {
            // Local time, so values can jump when the clock moves for daylight saving.
            TriggerTime = DateTime.Now;
        }

        public abstract void Accept(ISelfCheckoutEventVisitor visitor); // Visitor Pattern

        public DateTime TriggerTime { get; }
    }
}
