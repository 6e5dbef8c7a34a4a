/*
 * Before the payment view opens on a standard receipt, asks the customer a yes/no question about a
 * TIN. On yes, it publishes a TransformReceiptNipEvent through the event aggregator and waits
 * until that event's awaitable completes.
 */
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.Payments
{
    public class AddTinBeforePaymentAction : IBeforeEnterPaymentViewAction
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IModalDialogService dialogService;
        private readonly IEventAggregator eventAggregator;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AddTinBeforePaymentAction(LorleRelRegisterService cashRegisterService, IModalDialogService dialogService, IEventAggregator eventAggregator)
        {
            this.cashRegisterService = cashRegisterService;
            this.dialogService = dialogService;
            this.eventAggregator = eventAggregator;
        }

        public bool ShouldExecute()
        {
            return cashRegisterService.Receipt.IsStandardReceipt;
        }

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            logger.Info("Executing");

            var result = await dialogService.ConfirmMessage(MessageText.Resource("label.doYouWantTin"), Recipient.Customer, ConfirmType.YesNo);

            if (result == ConfirmResult.ConfirmationAccepted)
            {
                logger.Info("Sending transform event");
                var transformNipEvent = new TransformReceiptNipEvent();
                eventAggregator.PublishOnCurrentThread(transformNipEvent);
                // Awaiting the event holds this step until whoever handles the event completes it,
                // so the flow does not move on while the receipt is being transformed.
                await transformNipEvent.GetAwaiter();
            }

            logger.Info("Executed");
            // Both answers lead to EnterConfirmed; declining only skips the transformation and
            // never cancels entering payment.
            return EnterPaymentResult.EnterConfirmed;
        }
    }
}
