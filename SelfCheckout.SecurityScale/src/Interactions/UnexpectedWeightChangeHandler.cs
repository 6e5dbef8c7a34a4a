/*
 * Raises the unexpected weight change alert when the security scale reports an unexpected remove,
 * an unexpected add or an abandon-receipt add event. It also publishes the matching customer
 * event, unless customer own bag processing is under way. The constructor subscribes at once, so
 * creating the object is enough to start the handling. The subscription handle is kept in a field
 * for the life of the object.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.SecurityScale.Alerts;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using System;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class UnexpectedWeightChangeHandler
    {
        private readonly IDisposable unexpectedWeightChangeObserver;

        public UnexpectedWeightChangeHandler(ISecurityScaleService securityScaleService, IAlertService alertService,
                                             CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior,
                                             IEventAggregator eventAggregator)
        {
            unexpectedWeightChangeObserver =
                securityScaleService.Subscribe<SecurityScaleEvent>(data =>
                {
                    if (!IsTriggeringEvent(data))
                    {
                        return;
                    }
                    // While a customer bag is being processed, a triggering event is dropped, and
                    // neither the alert nor the customer event goes out.
                    if (!customerOwnBagProcessingBehavior.IsProcessing)
                    {
                        var alert = SecurityScaleAlertRepository.CreateAlertFrom(SecurityScaleAlertRepository.SecurityWeightUnexpectedChange, data);
                        alertService.Invoke(alert);
                        // Published after the alert has been invoked, with the same scale event
                        // data the alert was built from.
                        SelfCheckout.SecurityScale.Interfaces.Interactions.EventsHelper.PublishCustomerEvent(eventAggregator, data);
                    }
                });
        }

        /// <summary>
        /// Matches on runtime type with "is", so types derived from these three event types trigger
        /// as well.
        /// </summary>
        private bool IsTriggeringEvent(SecurityScaleEvent @event)
        {
            return @event is SecurityScaleUnexpectedRemoveEvent
                   || @event is SecurityScaleUnexpectedAddEvent
                   || @event is SecurityScaleAbandonReceiptAddItemEvent;
        }
    }
}
