/*
 * Static entry point that starts a fluent PaymentBuilder for the given id, type and add strategy;
 * call Build on the result to get the Payment.
 */
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Payments
{
    public class PaymentFactory
    {
        public static IPaymentBuilder Payment(
            [NotNull] string id,
            PaymentType type,
            [NotNull] IAddPaymentStrategy addPaymentStrategy)
        {
            return new PaymentBuilder(id, type, addPaymentStrategy);
        }
    }
}
