/*
 * Marks processing of a state complete for the given trigger.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IScoStateProcessingCompletionGuard
    {
        void Complete(ScoStateTransitionTrigger transitionTrigger);
    }
}
