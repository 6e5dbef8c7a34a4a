/*
 * Asynchronous counterpart: the payment check against register state completes through a Task.
 */
using System.Threading.Tasks;
using Core.Types;

namespace SelfCheckout.CashRegister
{
    public interface IPaymentSelectionVerifier
    {
        Task<bool> IsPaymentAllowed([NotNull] Entities.Payment payment, [NotNull] LorleRelRegisterStateProvider stateProvider);
    }
}
