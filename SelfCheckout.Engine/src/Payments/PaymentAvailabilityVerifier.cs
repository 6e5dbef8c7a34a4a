/*
 * A payment can be chosen while a receipt with positions is open and not yet paid in full.
 */
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Payments
{
    public class PaymentAvailabilityVerifier : IPaymentAvailabilityVerifier
    {
        public bool IsPaymentAvailable(Payment payment, LorleRelRegisterStateProvider stateProvider)
        {
            var receipt = stateProvider.Receipt;
            return receipt != null && receipt.Positions.Count > 0
                && receipt.Payments.NativePaymentPaidValue < receipt.NativePaymentTotalValue;
        }
    }
}
