/*
 * Turns customer-own-bag events from the security scale into alerts and customer-facing messages.
 * The constructor subscribes a callback to the scale service and keeps the returned handle in a
 * field. Each event is passed to a new guard visitor through the event's Accept method. Event
 * types the guard does not override are handled by its base visitor. The handler also registers
 * itself with the event aggregator.
 */
using Caliburn.Micro;
using SelfCheckout.SecurityScale.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using System;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class CustomerOwnBagHandler
    {
        private readonly IDisposable subscription;

        public CustomerOwnBagHandler(ISecurityScaleService securityScaleService, IAlertService alertService, IEventAggregator eventAggregator)
        {

            // A fresh guard is built for every event, and each guard holds the same alert service
            // and aggregator that were passed to this constructor.
            subscription = securityScaleService.Subscribe((SecurityScaleEvent data) =>
                data.Accept(new CustomerOwnBagEventsGuard(alertService, eventAggregator)));
            eventAggregator.Subscribe(this);
        }

        private class CustomerOwnBagEventsGuard : SecurityScaleEventNullVisitor
        {
            private readonly IAlertService alertService;
            private readonly IEventAggregator eventAggregator;

            public CustomerOwnBagEventsGuard(IAlertService alertService, IEventAggregator eventAggregator)
            {
                this.alertService = alertService;
                this.eventAggregator = eventAggregator;
            }
            public override void Visit(SecurityScaleCustomerOwnBagEvent @event)
            {
                // A bag event only raises the too-heavy alert and message when the maximum bag
                // weight is exceeded, so a bag within the limit produces nothing here.
                if (@event.IsMaxBagWeightExceeded)
                {
                    var alert = SecurityScaleAlertRepository.CreateAlertFrom(SecurityScaleAlertRepository.CustomerOwnBagTooHeavy, @event);
                    alertService.Invoke(alert);
                    // The alert is invoked before the message is published, so subscribers to the
                    // message can expect the alert to have been raised already.
                    eventAggregator.PublishCustomerEvent("SecurityScaleMessage.CustomerOwnBagConfirmationState.TooHeavy");
                }
            }

            /// <summary>
            /// A rejected bag always publishes the removal-state message and never raises an alert.
            /// </summary>
            public override void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
            {
                eventAggregator.PublishCustomerEvent("SecurityScaleMessage.CustomerOwnBagRemovalState.TooHeavy");
            }
        }
    }
}
