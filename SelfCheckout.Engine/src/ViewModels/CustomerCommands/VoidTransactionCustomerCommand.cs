/*
 * The customer's "cancel shopping" button: voids the open receipt (the void controller asks the
 * customer, or the attendant, as the flow configures), not while a payment is being handled.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.ViewModels.CustomerCommands
{
    public class VoidTransactionCustomerCommand : CustomerCommand
    {
        private readonly IPaymentService paymentService;
        private readonly IArticlesService articlesService;
        private readonly IModalDialogService dialogService;
        private readonly ITaskExecutor taskExecutor;

        public VoidTransactionCustomerCommand(IScoStateService scoStateService, IPaymentService paymentService, IArticlesService articlesService,
            IModalDialogService dialogService, ITaskExecutor taskExecutor)
            : base(scoStateService, "VoidTransaction", "button.cancelTransaction", "Images.VoidTransaction")
        {
            this.paymentService = paymentService;
            this.articlesService = articlesService;
            this.dialogService = dialogService;
            this.taskExecutor = taskExecutor;
        }

        /// <summary>
        /// Enabled only while the state is inside a customer transaction and no payment is being
        /// handled. The base class re-asks this on every state change.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return ScoStateService.CurrentState.IsInCustomerTransaction() && !paymentService.HandlingPayment;
        }

        public override void Execute(object parameter)
        {
            // The customer is passed as the requester, along with this dialog service for any
            // prompts. Wait() blocks the executor's task, not the caller, until the whole void
            // flow has completed.
            taskExecutor.ExecuteAsync(() => articlesService.VoidReceipt(VoidRequester.Customer, dialogService).Wait());
        }
    }
}
