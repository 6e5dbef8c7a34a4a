/*
 * A deactivation kind of state change that holds no logic of its own and hands its trigger and
 * registration guard straight to the shared base.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public class ScoStateDeactivation : ScoStateChange
    {
        public ScoStateDeactivation(ScoStateTransitionTrigger transitionTrigger, IScoStateProcessingRegistrationGuard registrator) : base(transitionTrigger, registrator)
        {
        }
    }
}
