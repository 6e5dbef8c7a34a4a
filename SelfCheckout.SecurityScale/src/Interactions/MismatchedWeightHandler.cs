/*
 * Raises a security weight mismatch alert for three kinds of security scale event. These are item
 * weight not found, item not found, and item weight greater or less. Every other event is dropped.
 * The subscription handle returned by the scale service is kept for the handler's lifetime.
 */
using SelfCheckout.SecurityScale.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using System;
using System.Reactive.Linq;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class MismatchedWeightHandler
    {
        private readonly IDisposable mismatchedWeightObserver;

        public MismatchedWeightHandler(ISecurityScaleService securityScaleService, IAlertService alertService)
        {
            mismatchedWeightObserver = securityScaleService.Subscribe((SecurityScaleEvent data) =>
            {
                if (!IsTriggeringEvent(data))
                {
                    return;
                }

                var alert = SecurityScaleAlertRepository.CreateAlertFrom(SecurityScaleAlertRepository.SecurityWeightMismatch, data);
                alertService.Invoke(alert);
            });
        }

        /// <summary>
        /// Matches on the runtime event type, so subclasses of the three event types also trigger
        /// the alert.
        /// </summary>
        private bool IsTriggeringEvent(SecurityScaleEvent @event)
        {
            return @event is SecurityScaleItemWeightNotFoundEvent || @event is SecurityScaleItemNotFoundEvent ||
                @event is SecurityScaleItemWeightGreaterOrLessEvent;
        }
    }
}
