/*
 * Read-only view of a register: identity, state, the current receipt, which may be null, and
 * loyalty card presence, plus observable state and receipt changes.
 */
using System;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Events;

namespace SelfCheckout.CashRegister
{
    public interface LorleRelRegisterStateProvider : IObservable<CashRegisterStateChange>, IObservable<CashRegisterReceiptChange>
    {
        bool OperatesAsCustomerSelfCheckoutUnit { get; }

        CashRegisterIdentity Identity { get; }

        /// <summary>
        /// State values with aliases compare equal, for example Ready and IdleTransaction.
        /// </summary>
        CashRegisterState State { get; }

        [CanBeNull]
        Receipt Receipt { get; }

        bool IsAnyLoyaltyCardOnReceipt { get; }
    }
}
