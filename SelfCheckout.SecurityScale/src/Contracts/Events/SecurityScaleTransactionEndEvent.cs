/*
 * Event with no data; only its type is passed to the visitor.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleTransactionEndEvent : SecurityScaleEvent
    {
        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
