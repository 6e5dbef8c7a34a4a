/*
 * A processing kind of state change whose trigger and registration guard go straight to the base,
 * so it behaves exactly as the shared logic does.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public class ScoStateProcessing : ScoStateChange
    {
        public ScoStateProcessing(ScoStateTransitionTrigger transitionTrigger, IScoStateProcessingRegistrationGuard registrator) : base(transitionTrigger, registrator)
        {
        }
    }
}
