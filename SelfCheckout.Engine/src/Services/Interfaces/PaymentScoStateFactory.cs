/*
 * Creates payment states whose custom finalizer shows the farewell dialog when its trigger is
 * TransactionClosed; the other finalizer slot gets a NullStateFinalizer. The trigger passed to
 * Create is not used.
 */
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;

using System.Threading;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class PaymentScoStateFactory: IScoStateFactory
    {
        private readonly IModalDialogService dialogService;

        public IScoState Create(ScoStateTransitionTrigger transitionTrigger, ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
        {
            return new PaymentScoState(attendantMode, workstationMode,
                new GenericScoStateTransitionControllerFactory(new NullStateFinalizer(), new DeactivationFinalizer(dialogService),
                    onScoStateActivityPhaseCompleted), 
                onScoStateActivityPhaseCompleted);
        }

        public PaymentScoStateFactory(IModalDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        private class DeactivationFinalizer : IScoStateProcessingCompletionGuard
        {
            private readonly IModalDialogService dialogService;

            public void Complete(ScoStateTransitionTrigger transitionTrigger)
            {
                // For every other trigger type, Complete does nothing.
                if (transitionTrigger.Type == ScoStateTransitionTriggerType.TransactionClosed)
                {
                    // GetAwaiter().GetResult() blocks the calling thread until the dialog task
                    // finishes and rethrows its exception unwrapped; with CancellationToken.None
                    // nothing here can cut the wait short. In a deactivation controller the phase
                    // callback runs only after Complete returns, so the callback waits for the
                    // dialog too.
                    dialogService.ShowFarewellDialog(CancellationToken.None).GetAwaiter().GetResult();
                }
            }

            public DeactivationFinalizer(IModalDialogService dialogService)
            {
                this.dialogService = dialogService;
            }
        }
    }
}
