/*
 * Transaction event raised when a transaction ends, carrying its total value and number of items.
 * The value is passed through unchanged.
 */
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.Events
{
	public class CloseTransactionEvent : SelfCheckoutTransactionEvent
	{
		public long TransactionValue { get; }
		public int ItemsCount { get; }

		public CloseTransactionEvent(long value, int count)
		{
			TransactionValue = value;
			ItemsCount = count;
		}

		public override void Accept(ISelfCheckoutEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
