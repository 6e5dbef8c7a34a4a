/*
 * Root of every scale event: the constructor stamps TriggerTime once with local time, and each
 * concrete subclass must implement visitor dispatch.
 */
using System;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public abstract class SecurityScaleEvent
    {
        protected SecurityScaleEvent()
        {
            TriggerTime = DateTime.Now;
        }

        public DateTime TriggerTime { get; private set; }

        public abstract void Accept(ISecurityScaleEventVisitor visitor);
    }
}
