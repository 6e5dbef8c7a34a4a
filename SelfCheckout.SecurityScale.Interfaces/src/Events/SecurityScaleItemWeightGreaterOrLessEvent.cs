/*
 * Invalid-weighing event adding a most frequent weight to the weight difference and add request
 * from its base; the reconcile builder maps it to LoadItemOnScale with the weight-not-found key.
 */
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemWeightGreaterOrLessEvent : SecurityScaleInvalidWeighingEvent
    {
        public int MostFrequentWeight { get; }

        public SecurityScaleItemWeightGreaterOrLessEvent(int deltaWeight, int mostFrequentWeight, SignalItemAddRequest addRequest)
            : base(deltaWeight, addRequest)
        {
            MostFrequentWeight = mostFrequentWeight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
