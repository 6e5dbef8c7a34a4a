/*
 * Event with no data; SecurityScaleContext.SignalWeightReconciled creates it together with the
 * WeightReconciled trigger.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleWeightReconciledEvent : SecurityScaleEvent
    {
        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
