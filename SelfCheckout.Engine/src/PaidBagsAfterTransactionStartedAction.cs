/*
 * Chained step run after a transaction starts. It runs only when the paid-bags service allows
 * asking about paid bags at receipt open, lets that service handle it, and then lets the chain
 * continue.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System.Threading.Tasks;

namespace SelfCheckout.Engine
{
    public class PaidBagsAfterTransactionStartedAction : IAfterTransactionStartedAction
    {
        private readonly IPaidBagsService paidBagsService;

        public PaidBagsAfterTransactionStartedAction(IPaidBagsService paidBagsService)
        {
            this.paidBagsService = paidBagsService;
        }

        public bool ShouldExecute()
        {
            return paidBagsService.IsAskingForPaidBagsOnReceiptOpenAllowed();
        }

        public async Task<ChainedActionResult> ExecuteAsync()
        {
            await paidBagsService.HandlePaidBagsOnReceiptOpen();
            return ChainedActionResult.Continue;
        }
    }
}
