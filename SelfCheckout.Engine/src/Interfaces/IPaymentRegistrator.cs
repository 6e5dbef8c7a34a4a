/*
 * Registers a Payment; the payment argument is marked NotNull.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IPaymentRegistrator
    {
        void Register([NotNull] Payment payment);
    }
}
