/*
 * Keeps an alert active until a security-scale event other than an unexpected add or remove
 * arrives, then revokes it. The constructor subscribes to the event stream. Each event is checked
 * by a new visitor, which starts as revoking and is set to not revoking only for the two
 * unexpected-change event types. The first event that passes this check revokes the alert and
 * disposes the subscription, so later events cannot revoke it again.
 */
using System;
using System.Reactive.Linq;

using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;

namespace SelfCheckout.SecurityScale.Alerts
{
    internal class SecurityWeightUnexpectedChangeAlertRevoker : AlertRevoker
    {
        private readonly IDisposable subscription;

        private readonly RevokeStateVerifier revokeStateVerifier = new RevokeStateVerifier();

        public SecurityWeightUnexpectedChangeAlertRevoker(
            Alert alert, 
            IRevokedAlertDisposer revokedAlertDisposer,
            IObservable<SecurityScaleEvent> eventsStream)
            : base(alert, revokedAlertDisposer)
        {
            subscription = eventsStream
                .Where(DoesEventRevokeAlert)
                .Subscribe(RevokeAndDispose);
        }

        /// <summary>
        /// A fresh verifier is used for every event so that a false result from an earlier event
        /// cannot carry over.
        /// </summary>
        private bool DoesEventRevokeAlert(SecurityScaleEvent @event)
        {
            var verifier = new RevokeStateVerifier();
            @event.Accept(verifier);
            return verifier.IsRevokingEvent;
        }

        private void RevokeAndDispose(SecurityScaleEvent @event)
        {
            Revoke();
            subscription.Dispose();
        }

        private class RevokeStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsRevokingEvent { get; private set; }

            public RevokeStateVerifier()
            {
                IsRevokingEvent = true;
            }

            public override void Visit(SecurityScaleUnexpectedAddEvent @event)
            {
                IsRevokingEvent = false;
            }

            public override void Visit(SecurityScaleUnexpectedRemoveEvent @event)
            {
                IsRevokingEvent = false;
            }
        }
    }
}
