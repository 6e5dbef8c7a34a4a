/*
 * Two event records report a change from the state provider, which each names as Notifier. One
 * holds the new and the previous register state, and the other holds the new receipt, which may be
 * null. Both store their arguments as given.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Events
{
    public class CashRegisterStateChange
    {
        [NotNull]
        public LorleRelRegisterStateProvider Notifier { get; }

        public CashRegisterState NewState { get; }

        public CashRegisterState PreviousState { get; }

        public CashRegisterStateChange([NotNull] LorleRelRegisterStateProvider notifier, CashRegisterState newState, CashRegisterState previousState)
        {
            Notifier = notifier;
            NewState = newState;
            PreviousState = previousState;
        }
    }

    public class CashRegisterReceiptChange
    {
        [NotNull]
        public LorleRelRegisterStateProvider Notifier { get; }

        /// <summary>
        /// Null is allowed, so a subscriber must handle a change to no receipt.
        /// </summary>
        [CanBeNull]
        public Receipt NewReceipt { get; }

        public CashRegisterReceiptChange([NotNull] LorleRelRegisterStateProvider notifier, [CanBeNull] Receipt newReceipt)
        {
            Notifier = notifier;
            NewReceipt = newReceipt;
        }
    }
}
