/*
 * Read-only view of the current transaction: the customer's own bag weight, the basket, whether
 * the previous transaction finished smoothly, and the event history.
 */
using System.Collections.Generic;
using SelfCheckout.SecurityScale.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces
{
	public interface ISecurityScaleTransactionView
	{
		int CustomerOwnBagWeight { get; }
		ISecurityScaleBasket Basket { get; }
		bool PreviousTransactionFinishedSmoothly { get; }

		IEnumerable<SecurityScaleEvent> GetHistory();
	}
}
