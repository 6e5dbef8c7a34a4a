/*
 * Passes the completion guard, phase-completed event and state unchanged to the base controller,
 * and adds no step of its own.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class GenericScoStateActivationTransitionController : ScoStateActivationTransitionController
    {
        public GenericScoStateActivationTransitionController(IScoStateProcessingCompletionGuard completionGuard, OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted, IScoState processingState) : base(completionGuard, onScoStateActivityPhaseCompleted, processingState)
        {
        }

        /// <summary>
        /// This override is empty, so no work runs at this hook.
        /// </summary>
        protected override void OnBeforeTransitionBroadcasting()
        {
        }
    }
}
