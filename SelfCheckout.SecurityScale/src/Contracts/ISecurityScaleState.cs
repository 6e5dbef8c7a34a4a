/*
 * Contract for one state of the security scale state machine. Every member takes the shared
 * SecurityScaleContext, and Activate and Deactivate also receive the triggering event.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using SelfCheckout.SecurityScale.Contracts.Entities;

    public interface ISecurityScaleState
    {
        string Name { get; }

        void CheckForWeightChange(SecurityScaleContext context);

        void ConfirmWeight(SecurityScaleContext context);

        void Activate(SecurityScaleContext context, SecurityScaleEvent @event);

        void Deactivate(SecurityScaleContext context, SecurityScaleEvent @event);
    }
}
