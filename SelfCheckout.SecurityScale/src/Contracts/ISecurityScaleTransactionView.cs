/*
 * Read-only view of a security scale transaction: the own-bag weight, the basket, whether the
 * previous transaction finished smoothly, and the event history.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using System.Collections.Generic;

    using SelfCheckout.SecurityScale.Contracts.Entities;
    using SelfCheckout.SecurityScale.Interfaces;

    public interface ISecurityScaleTransactionView
    {
        int CustomerOwnBagWeight { get; }

        ISecurityScaleBasket Basket { get; }

        bool PreviousTransactionFinishedSmoothly { get; }

        IEnumerable<SecurityScaleEvent> GetHistory();
    }
}
