/*
 * A step for before the payment view, with a ShouldExecute check and an async ExecuteAsync
 * returning an EnterPaymentResult.
 */
using System.Threading.Tasks;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IBeforeEnterPaymentViewAction
    {
        bool ShouldExecute();

        Task<EnterPaymentResult> ExecuteAsync();
    }
}
