/*
 * Creates separate controllers for activating and for deactivating a given state on a given
 * trigger.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IScoStateTransitionControllerFactory
    {
        ScoStateActivationTransitionController CreateActivationController(ScoStateTransitionTrigger transitionTrigger, IScoState scoState);

        ScoStateDeactivationTransitionController CreateDeactivationController(ScoStateTransitionTrigger transitionTrigger, IScoState scoState);
    }
}
