/*
 * Event that carries the delta weight of an unexpected removal; only its type separates it from
 * the unexpected-add event.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleUnexpectedRemoveEvent : SecurityScaleEvent
    {
        public int DeltaWeight { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleUnexpectedRemoveEvent(int deltaWeight)
        {
            DeltaWeight = deltaWeight;
        }
    }
}
