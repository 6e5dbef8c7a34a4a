/*
 * Event that carries the delta weight of an unexpected addition; only its type separates it from
 * the unexpected-remove event.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleUnexpectedAddEvent : SecurityScaleEvent
    {
        public int DeltaWeight { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleUnexpectedAddEvent(int deltaWeight)
        {
            DeltaWeight = deltaWeight;
        }
    }
}
