/*
 * Synchronous check of a payment against register state; both arguments are marked non-null.
 */
using Core.Types;

namespace SelfCheckout.CashRegister
{
    public interface IPaymentAvailabilityVerifier
    {
        bool IsPaymentAvailable([NotNull] Entities.Payment payment, [NotNull] LorleRelRegisterStateProvider stateProvider);
    }
}
