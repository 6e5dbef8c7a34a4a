/*
 * Serves as the activation controller the idle receipt state uses for a transaction-opening
 * trigger. Before the activation is broadcast, it queues a UI switch to the receipt screen. Once
 * every registered participant has signalled and the state is not canceled, its logging-wrapped
 * finalizer starts the after-transaction-started work.
 */
using Caliburn.Micro;

using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Loggers;
using SelfCheckout.Engine.Payments;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class AwaitingCustomerToIdleReceiptScoStateTransitionController : ScoStateActivationTransitionController
    {
        private readonly IModalDialogService dialogService;

        public AwaitingCustomerToIdleReceiptScoStateTransitionController(
            IModalDialogService dialogService,
            AfterTransactionStartedHelper afterTransactionStartedHelper,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted,
            IScoState processingState) : base(new LoggingStateFinalizer(new Finalizer(afterTransactionStartedHelper)) , onScoStateActivityPhaseCompleted, processingState)
        {
            this.dialogService = dialogService;
        }

        protected override void OnBeforeTransitionBroadcasting()
        {
            // The work is queued rather than run, so the broadcast goes out without waiting for
            // the screens to change.
            Execute.BeginOnUIThread(() =>
            {
                dialogService.CloseAll();

                dialogService.OpenReceiptScreen();
            });
        }

        private class Finalizer : IScoStateProcessingCompletionGuard
        {
            private readonly AfterTransactionStartedHelper afterTransactionStartedHelper;

            public void Complete(ScoStateTransitionTrigger transitionTrigger)
            {
                // The call is not awaited, so Complete returns without waiting for that work to
                // finish.
                afterTransactionStartedHelper.ExecuteAsync();
            }

            public Finalizer(AfterTransactionStartedHelper afterTransactionStartedHelper)
            {
                this.afterTransactionStartedHelper = afterTransactionStartedHelper;
            }
        }
    }
}
