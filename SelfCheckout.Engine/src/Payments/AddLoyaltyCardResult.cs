/*
 * Immutable outcome of the loyalty card scan screen that later steps read.
 */
using CashRegister.Entities;

namespace SelfCheckout.Engine.Payments
{
    public class AddLoyaltyCardResult
    {
        public AddLoyaltyCardResult(string loyaltyCardNumber, bool goToPayment, bool cardAdded, PluInputMode pluInputMode)
        {
            LoyaltyCardNumber = loyaltyCardNumber;
            GoToPayment = goToPayment;
            CardAdded = cardAdded;
            PluInputMode = pluInputMode;
        }

        public string LoyaltyCardNumber { get; }

        public bool GoToPayment { get; }

        /// <summary>
        /// True only when a number was given and the card is not already added; a null or empty
        /// number gives false even when CardAdded is false.
        /// </summary>
        public bool AddCard => !CardAdded && !string.IsNullOrEmpty(LoyaltyCardNumber);

        public bool CardAdded { get; }

        public PluInputMode PluInputMode { get; }
    }
}
