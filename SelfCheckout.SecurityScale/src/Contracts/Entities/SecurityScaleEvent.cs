/*
 * Abstract base of every scale event: it records the local creation time and makes each subclass
 * dispatch itself to a visitor.
 */
using System;

namespace SelfCheckout.SecurityScale.Contracts.Entities
{
    public abstract class SecurityScaleEvent
    {
        public abstract void Accept(ISecurityScaleEventVisitor visitor);

        public DateTime TriggerTime { get; private set; }

        protected SecurityScaleEvent()
        {
            TriggerTime = DateTime.Now;
        }
    }
}
