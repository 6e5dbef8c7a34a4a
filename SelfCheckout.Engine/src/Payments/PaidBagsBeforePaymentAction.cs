/*
 * Lets the paid bags service decide whether to ask about paid bags on the way to payment. When it
 * does, the service handles the whole interaction and supplies the EnterPaymentResult.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Payments
{
    public class PaidBagsBeforePaymentAction : IBeforeEnterPaymentViewAction
    {
        private readonly IPaidBagsService paidBagsService;

        public PaidBagsBeforePaymentAction(IPaidBagsService paidBagsService)
        {
            this.paidBagsService = paidBagsService;
        }

        public bool ShouldExecute()
        {
            return this.paidBagsService.IsAskingForPaidBagsOnGoToPaymentAllowed();
        }

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            return await this.paidBagsService.HandlePaidBagsOnGoToPayment();
        }
    }
}
