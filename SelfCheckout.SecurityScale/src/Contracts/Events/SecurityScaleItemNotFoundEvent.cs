/*
 * Invalid weighing event that adds no data to the delta weight and add request it inherits. Only
 * its type selects the visitor's Visit overload.
 */
using JetBrains.Annotations;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemNotFoundEvent : SecurityScaleInvalidWeighingEvent
    {
        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemNotFoundEvent(int deltaWeight, [NotNull] SignalItemAddRequest addRequest)
            : base(deltaWeight, addRequest)
        {
        }
    }
}
