/*
 * Event that carries the weight of the customer's own bag and checks it against the configured
 * maximum.
 */
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleCustomerOwnBagEvent : SecurityScaleEvent
    {
        public int OwnBagWeight { get; }

        /// <summary>
        /// The check reads the configuration on every access and uses a strict greater-than. With a
        /// maximum of 500, a bag of 500 gives false and 501 gives true. A later change to the
        /// configuration changes the answer for existing events.
        /// </summary>
        public bool IsMaxBagWeightExceeded
            => OwnBagWeight > SecurityScaleConfiguration.Instance.CustomerOwnBag.MaxBagWeight;

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleCustomerOwnBagEvent(int ownBagWeight)
        {
            OwnBagWeight = ownBagWeight;
        }
    }
}
