/*
 * Invalid weighing event that adds MostFrequentWeight to the inherited delta weight and add
 * request. Its data matches the greater-or-less event, so visitors tell the two apart only by
 * type.
 */
using JetBrains.Annotations;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemWeightNotFoundEvent : SecurityScaleInvalidWeighingEvent
    {
        public int MostFrequentWeight { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemWeightNotFoundEvent(int deltaWeight,
                                                    int mostFrequentWeight,
                                                    [NotNull] SignalItemAddRequest addRequest)
            : base(deltaWeight, addRequest)
        {
            MostFrequentWeight = mostFrequentWeight;
        }
    }
}
