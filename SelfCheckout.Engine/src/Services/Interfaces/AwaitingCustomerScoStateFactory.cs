/*
 * Creates awaiting-customer states whose activation finalizer resets the article quantity and
 * swaps the UI to the awaiting-customer screen; the other finalizer slot gets a
 * NullStateFinalizer. Create ignores the trigger, so every trigger yields the same setup. The
 * nested finalizer shares the factory's two services.
 */
using Caliburn.Micro;

using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class AwaitingCustomerScoStateFactory: IScoStateFactory
    {
        private readonly IAddMultipleArticlesService addMultipleArticlesService;
        private readonly IModalDialogService dialogService;

        public IScoState Create(ScoStateTransitionTrigger transitionTrigger, ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode, 
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
        {
            return new AwaitingCustomerScoState(attendantMode, workstationMode,
                new GenericScoStateTransitionControllerFactory(new ActivationFinalizer(addMultipleArticlesService, dialogService), new NullStateFinalizer(), onScoStateActivityPhaseCompleted), 
                onScoStateActivityPhaseCompleted);
        }

        public AwaitingCustomerScoStateFactory(IAddMultipleArticlesService addMultipleArticlesService, 
            IModalDialogService dialogService)
        {
            this.addMultipleArticlesService = addMultipleArticlesService;
            this.dialogService = dialogService;
        }

        private class ActivationFinalizer : IScoStateProcessingCompletionGuard
        {
            private readonly IAddMultipleArticlesService addMultipleArticlesService;
            private readonly IModalDialogService dialogService;

            public void Complete(ScoStateTransitionTrigger transitionTrigger)
            {
                // This runs on the calling thread, so the quantity is reset before Complete
                // returns; the screen change below is only queued.
                addMultipleArticlesService.ResetQuantity();

                // BeginOnUIThread queues the work for the UI thread and returns at once, so
                // callers must not assume the screen has changed when Complete returns.
                Execute.BeginOnUIThread(() =>
                    {
                        dialogService.CloseAll();

                        dialogService.OpenAwaitingCustomerScreen();
                    }
                );
            }

            public ActivationFinalizer(IAddMultipleArticlesService addMultipleArticlesService, IModalDialogService dialogService)
            {
                this.addMultipleArticlesService = addMultipleArticlesService;
                this.dialogService = dialogService;
            }
        }
    }
}
