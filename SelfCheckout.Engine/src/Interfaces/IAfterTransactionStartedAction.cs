/*
 * A step for after a transaction starts, with a ShouldExecute check and an async ExecuteAsync
 * returning a ChainedActionResult.
 */
using System.Threading.Tasks;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IAfterTransactionStartedAction
    {
        bool ShouldExecute();

        Task<ChainedActionResult> ExecuteAsync();
    }
}
