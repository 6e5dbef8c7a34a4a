/*
 * Creates closed states whose finalizer queues a UI switch that closes all dialogs and opens the
 * idle screen; the other finalizer slot gets a NullStateFinalizer. The trigger argument plays no
 * part in what is built.
 */
using Caliburn.Micro;

using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class ClosedScoStateFactory : IScoStateFactory
    {
        private readonly IModalDialogService dialogService;

        public IScoState Create(ScoStateTransitionTrigger transitionTrigger, ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode, 
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
        {
            return new ClosedScoState(attendantMode, workstationMode, 
                new GenericScoStateTransitionControllerFactory(new ActivationFinalizer(dialogService), new NullStateFinalizer(), onScoStateActivityPhaseCompleted), onScoStateActivityPhaseCompleted);
        }

        public ClosedScoStateFactory(IModalDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        /// <summary>
        /// This completion guard ignores the trigger and only schedules UI work.
        /// </summary>
        private class ActivationFinalizer : IScoStateProcessingCompletionGuard
        {
            private readonly IModalDialogService dialogService;

            public void Complete(ScoStateTransitionTrigger transitionTrigger)
            {
                // BeginOnUIThread returns before the screens change, so Complete finishes at once
                // and the switch happens later on the UI thread.
                Execute.BeginOnUIThread(() =>
                {
                    dialogService.CloseAll();

                    dialogService.OpenIdleScreen();
                }
                );
            }

            public ActivationFinalizer(IModalDialogService dialogService)
            {
                this.dialogService = dialogService;
            }
        }
    }
}
