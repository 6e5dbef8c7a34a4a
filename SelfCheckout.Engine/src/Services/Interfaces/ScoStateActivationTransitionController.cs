
/*
 * Serves as the base for controllers that run when a state is entered. It broadcasts a
 * ScoStateActivation, and once all registered participants have signalled it runs the completion
 * guard and then reports the state's activity phase. OnBeforeTransitionBroadcasting stays
 * abstract, so each concrete activation controller decides what happens before the broadcast.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public abstract class ScoStateActivationTransitionController : ScoStateTransitionController
    {
        private readonly IScoStateProcessingCompletionGuard completionGuard;
        private readonly OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted;

        protected ScoStateActivationTransitionController(
            IScoStateProcessingCompletionGuard completionGuard, 
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted,
            IScoState processingState) : base(processingState)
        {
            this.completionGuard = completionGuard;
            this.onScoStateActivityPhaseCompleted = onScoStateActivityPhaseCompleted;
        }

        protected override ScoStateChange CreateBroadcast(ScoStateTransitionTrigger transitionTrigger)
        {
            return new ScoStateActivation(transitionTrigger, this);
        }

        protected override void OnCancel()
        {
            // Cancelling pushes every registered signaler into the pipe as if each participant had
            // finished, so the count can reach zero and OnCompleted still runs.
            Activators.ForEach(tcs => TaskCompletionPipe.OnNext(tcs));
        }

        protected override void OnCompleted(ScoStateTransitionTrigger transitionTrigger)
        {
            // A canceled state skips the completion guard but still reports its phase.
            if (ProcessingState.ActivityPhase != ScoStateActivityPhase.Canceled)
            {
                completionGuard.Complete(transitionTrigger);
            }

            onScoStateActivityPhaseCompleted?.Invoke(ProcessingState.ActivityPhase);
        }
    }
}
