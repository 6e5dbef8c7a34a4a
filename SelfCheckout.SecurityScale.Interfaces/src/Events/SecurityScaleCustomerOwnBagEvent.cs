/*
 * Scale event pairing an own-bag weight with a maximum kept private, exposing only whether the
 * weight goes over it.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleCustomerOwnBagEvent : SecurityScaleEvent
    {
        private readonly int maxBagWeight;
        public int OwnBagWeight { get; }
        /// <summary>
        /// Strictly greater: a weight equal to the maximum, say 500 against 500, is not exceeded.
        /// </summary>
        public bool IsMaxBagWeightExceeded => OwnBagWeight > maxBagWeight;

        public SecurityScaleCustomerOwnBagEvent(int ownBagWeight, int maxBagWeight)
        {
            OwnBagWeight = ownBagWeight;
            this.maxBagWeight = maxBagWeight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
