/*
 * An activation kind of state change that forwards its trigger and registration guard unchanged to
 * the base, so all of its behaviour comes from there.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public class ScoStateActivation : ScoStateChange
    {
        public ScoStateActivation(ScoStateTransitionTrigger transitionTrigger, IScoStateProcessingRegistrationGuard registrator) : base(transitionTrigger, registrator)
        {
        }
    }
}
