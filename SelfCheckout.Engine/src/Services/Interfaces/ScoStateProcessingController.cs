/*
 * Controls the processing phase of a state. It broadcasts a ScoStateProcessing and leaves every
 * hook empty, so reaching zero pending registrations, or cancelling, has no further effect.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class ScoStateProcessingController : ScoStateTransitionController
    {
        public ScoStateProcessingController(IScoState processingState) : base(processingState)
        {
        }

        protected override void OnBeforeTransitionBroadcasting()
        {
        }

        protected override ScoStateChange CreateBroadcast(ScoStateTransitionTrigger transitionTrigger)
        {
            return new ScoStateProcessing(transitionTrigger, this);
        }

        protected override void OnCancel()
        {
        }

        protected override void OnCompleted(ScoStateTransitionTrigger transitionTrigger)
        {
        }
    }
}
