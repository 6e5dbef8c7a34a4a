/*
 * Scale state held while an initial basket is being accepted at transaction start. It publishes
 * nothing and checks no weight. On activation it only stores the triggering event.
 */
namespace SelfCheckout.SecurityScale.States
{
    using Contracts.Entities;
    using Contracts.Events;

    internal class InitialBasketAcceptanceMonitoringState : SecurityScaleState
    {
        private SecurityScaleTransactionStartWithInitialBasketEvent scaleTransactionStartWithInitialBasketEvent;

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
        }

        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // The as-cast stores null when the event is null or of any other type.
            scaleTransactionStartWithInitialBasketEvent = @event as SecurityScaleTransactionStartWithInitialBasketEvent;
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
