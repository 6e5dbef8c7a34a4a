/*
 * Transaction event marking that a new transaction has started.
 */
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.Events
{
	public class OpenTransactionEvent : SelfCheckoutTransactionEvent
	{
		public override void Accept(ISelfCheckoutEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
