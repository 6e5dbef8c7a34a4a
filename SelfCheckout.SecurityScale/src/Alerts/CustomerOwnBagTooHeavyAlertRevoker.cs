/*
 * Watches the security-scale event stream and revokes its alert the first time a customer bag is
 * confirmed or rejected or the weight is reconciled. Each event is passed to a visitor that flags
 * those three kinds. The first flagged event calls Revoke and then disposes the subscription, so
 * no further events are checked.
 */
namespace SelfCheckout.SecurityScale.Alerts
{
    using System;
    using System.Reactive.Linq;
    using Engine.Interfaces.Alerts;
    using Engine.Interfaces.Alerts.Entities;
    using Interfaces;
    using Interfaces.Events;
    using Interfaces.Helpers;

    class CustomerOwnBagTooHeavyAlertRevoker : AlertRevoker
    {
        /// <summary>
        /// The base visitor is overridden only for these three event types, and each override sets
        /// IsRevokingEvent to true. No code here sets it back to false.
        /// </summary>
        private class RevokeStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsRevokingEvent { get; private set; }

            public override void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
            {
                this.IsRevokingEvent = true;
            }

            public override void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
            {
                this.IsRevokingEvent = true;
            }

            public override void Visit(SecurityScaleWeightReconciledEvent @event)
            {
                this.IsRevokingEvent = true;
            }
        }

        private readonly IDisposable subscription;
        /// <summary>
        /// One verifier is shared by every event this revoker sees, so once a flagged event raises
        /// the flag, it stays raised for the life of this instance.
        /// </summary>
        private readonly RevokeStateVerifier revokeStateVerifier = new RevokeStateVerifier();

        public CustomerOwnBagTooHeavyAlertRevoker(Alert alert, IRevokedAlertDisposer revokedAlertDisposer, IObservable<SecurityScaleEvent> eventsStream) 
            : base(alert, revokedAlertDisposer)
        {
            this.subscription = eventsStream.Where(@event =>
                {
                    @event.Accept(this.revokeStateVerifier);
                    return this.revokeStateVerifier.IsRevokingEvent;
                })
                .Subscribe(@event =>
                {
                    this.Revoke();
                    // Disposing right after Revoke makes the revoker one-shot: later matching
                    // events reach no handler.
                    this.subscription.Dispose();
                });
        }
    }
}
