/*
 * Event that records the weight on the scale, given as weightOnExit, when the receipt was cleared.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleReceiptClearedEvent : SecurityScaleEvent
    {
        public int WeightOnExit { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleReceiptClearedEvent(int weightOnExit)
        {
            WeightOnExit = weightOnExit;
        }
    }
}
