/*
 * Transaction event asking for the current transaction to be voided, recording who requested it.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.Events
{
    public class VoidTransactionEvent : SelfCheckoutTransactionEvent
    {
        public VoidTransactionEvent(VoidRequester requester)
        {
            Requester = requester;
        }

        public VoidRequester Requester { get; }

        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
