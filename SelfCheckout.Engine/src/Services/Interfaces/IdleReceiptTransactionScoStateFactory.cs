/*
 * Builds idle receipt states and picks their transition controllers per trigger. The state factory
 * hands the dialog service, the after-transaction-started helper and the phase callback to a
 * dedicated controller factory. That factory gives a transaction-opening trigger the controller
 * that switches to the receipt screen and starts post-start work. Every other activation trigger
 * gets a generic controller with a logging-wrapped NullStateFinalizer, and deactivation is the
 * same for every trigger.
 */
using Caliburn.Micro;

using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Loggers;
using SelfCheckout.Engine.Payments;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class IdleReceiptTransactionScoStateFactory: IScoStateFactory
    {
        private readonly IModalDialogService dialogService;
        private readonly AfterTransactionStartedHelper afterTransactionStartedHelper;

        public IScoState Create(ScoStateTransitionTrigger transitionTrigger, ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode, 
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
        {
            return new IdleReceiptTransactionScoState(attendantMode, workstationMode,
                new IdleReceiptScoStateTransitionControllerFactory(dialogService, afterTransactionStartedHelper, onScoStateActivityPhaseCompleted), 
                onScoStateActivityPhaseCompleted);
        }

        public IdleReceiptTransactionScoStateFactory(IModalDialogService dialogService, AfterTransactionStartedHelper afterTransactionStartedHelper)
        {
            this.dialogService = dialogService;
            this.afterTransactionStartedHelper = afterTransactionStartedHelper;
        }
    }
    /// <summary>
    /// Keeps the services the special activation controller needs, so a fresh controller can be
    /// built for each transition.
    /// </summary>
    internal class IdleReceiptScoStateTransitionControllerFactory : IScoStateTransitionControllerFactory
    {
        private readonly IModalDialogService dialogService;
        private readonly AfterTransactionStartedHelper afterTransactionStartedHelper;
        private readonly OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted;

        public IdleReceiptScoStateTransitionControllerFactory(IModalDialogService dialogService, 
            AfterTransactionStartedHelper afterTransactionStartedHelper, 
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
        {
            this.dialogService = dialogService;
            this.afterTransactionStartedHelper = afterTransactionStartedHelper;
            this.onScoStateActivityPhaseCompleted = onScoStateActivityPhaseCompleted;
        }

        /// <summary>
        /// Example: a trigger for which IsTransactionOpenedTrigger is true yields
        /// AwaitingCustomerToIdleReceiptScoStateTransitionController, and any other trigger yields
        /// the generic controller below.
        /// </summary>
        public ScoStateActivationTransitionController CreateActivationController(ScoStateTransitionTrigger transitionTrigger, IScoState scoState)
        {
            if (transitionTrigger.IsTransactionOpenedTrigger())
            {
                return new AwaitingCustomerToIdleReceiptScoStateTransitionController(dialogService, afterTransactionStartedHelper, onScoStateActivityPhaseCompleted, scoState);
            }

            // Every other trigger gets a generic controller, and the wrapped NullStateFinalizer
            // passes no extra completion work.
            return new GenericScoStateActivationTransitionController(new LoggingStateFinalizer(new NullStateFinalizer()), onScoStateActivityPhaseCompleted, scoState);
        }

        public ScoStateDeactivationTransitionController CreateDeactivationController(ScoStateTransitionTrigger transitionTrigger, IScoState scoState)
        {
            // Deactivation ignores the trigger, so every trigger gets the same controller. Because
            // ScoStateDeactivationTransitionController.OnCancel is empty, cancelling it releases
            // no registrations.
            return new ScoStateDeactivationTransitionController(new LoggingStateFinalizer(new NullStateFinalizer()), onScoStateActivityPhaseCompleted, scoState);
        }
    }
}
