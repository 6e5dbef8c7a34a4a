/*
 * A scale state whose overrides all do nothing, so while it is current its own code publishes no
 * customer event and does no work for weight checks or activation transitions.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.States
{
    internal class NoActivityState : SecurityScaleState
    {
        /// <summary>
        /// No customer event is sent from this state.
        /// </summary>
        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
        }

        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }
    }
}
