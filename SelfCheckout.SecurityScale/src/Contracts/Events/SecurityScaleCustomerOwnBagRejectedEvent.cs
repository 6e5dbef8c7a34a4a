/*
 * Scale event that holds an own-bag weight as an int. Accept calls the visitor overload for this
 * type, so a handler can tell it apart from the confirmed event.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleCustomerOwnBagRejectedEvent : SecurityScaleEvent
    {
        public int OwnBagWeight { get; }

        public SecurityScaleCustomerOwnBagRejectedEvent(int ownBagWeight)
        {
            OwnBagWeight = ownBagWeight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
