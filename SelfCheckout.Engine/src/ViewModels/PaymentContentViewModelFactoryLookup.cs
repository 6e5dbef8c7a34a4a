/*
 * Makes the selectable entry of a payment on the payment screen; it can be selected while the
 * payment is available for the receipt.
 */
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Each Create call returns a new PaymentOptionViewModel for one payment; the host argument is
    /// not used.
    /// </summary>
    public class PaymentContentViewModelFactoryLookup : IPaymentContentViewModelFactory
    {
        private readonly IPaymentAvailabilityVerifier paymentAvailabilityVerifier;
        private readonly LorleRelRegisterStateProvider stateProvider;

        public PaymentContentViewModelFactoryLookup(IPaymentAvailabilityVerifier paymentAvailabilityVerifier, LorleRelRegisterStateProvider stateProvider)
        {
            this.paymentAvailabilityVerifier = paymentAvailabilityVerifier;
            this.stateProvider = stateProvider;
        }

        public PaymentContentViewModel Create(Payment payment, ISelectionInputHostScreen host)
        {
            // The availability check is passed as a delegate rather than a value, so it runs
            // whenever the entry asks, against the register state at that moment and not at
            // creation.
            return new PaymentOptionViewModel(payment, () => paymentAvailabilityVerifier.IsPaymentAvailable(payment, stateProvider));
        }

        private class PaymentOptionViewModel : PaymentContentViewModel
        {
            /// <summary>
            /// Passes null as the middle base argument; only the payment and the availability
            /// delegate reach the base.
            /// </summary>
            public PaymentOptionViewModel(Payment payment, System.Func<bool> optionAvailableAction)
                : base(payment, null, optionAvailableAction)
            {
            }
        }
    }
}
