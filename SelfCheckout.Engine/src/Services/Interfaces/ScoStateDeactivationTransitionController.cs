/*
 * Runs when a state is left. It broadcasts a ScoStateDeactivation and adds no work before the
 * broadcast. Once all registered participants have signalled, it runs its completion guard and
 * then reports the state's phase.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public class ScoStateDeactivationTransitionController : ScoStateTransitionController
    {
        private readonly IScoStateProcessingCompletionGuard completionGuard;
        private readonly OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted;

        public ScoStateDeactivationTransitionController(
            IScoStateProcessingCompletionGuard completionGuard, 
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted,
            IScoState processingState) : base(processingState)
        {
            this.completionGuard = completionGuard;
            this.onScoStateActivityPhaseCompleted = onScoStateActivityPhaseCompleted;
        }

        protected override void OnBeforeTransitionBroadcasting()
        {
        }

        protected override ScoStateChange CreateBroadcast(ScoStateTransitionTrigger transitionTrigger)
        {
            return new ScoStateDeactivation(transitionTrigger, this);
        }

        /// <summary>
        /// Unlike activation, cancelling releases no registrations, so completion still waits for
        /// every participant to signal.
        /// </summary>
        protected override void OnCancel()
        {
        }

        protected override void OnCompleted(ScoStateTransitionTrigger transitionTrigger)
        {
            // There is no phase check here, so the guard runs even for a canceled state, and
            // always before the callback.
            completionGuard.Complete(transitionTrigger);

            onScoStateActivityPhaseCompleted?.Invoke(ProcessingState.ActivityPhase);
        }
    }
}
