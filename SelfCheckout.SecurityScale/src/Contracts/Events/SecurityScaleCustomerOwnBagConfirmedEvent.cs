/*
 * Scale event that holds an own-bag weight as an int. Accept calls the visitor overload for this
 * type, so handlers can branch on the event kind without casting.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleCustomerOwnBagConfirmedEvent : SecurityScaleEvent
    {
        public int OwnBagWeight { get; }

        public SecurityScaleCustomerOwnBagConfirmedEvent(int ownBagWeight)
        {
            OwnBagWeight = ownBagWeight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
