/*
 * Revokes its alert on the first scale event that is not an item-weight-not-found, item-not-found
 * or item-weight-greater-or-less event. A verifier that is true by default is built for each
 * event, and only those three kinds clear it, so any other event type counts as revoking. After
 * revoking, the revoker disposes its subscription.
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

    class SecurityWeightMismatchAlertRevoker : AlertRevoker
    {
        /// <summary>
        /// This works the opposite way from the bag revoker: the constructor defaults the flag to
        /// true, and each of the three overrides clears it.
        /// </summary>
        private class RevokeStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsRevokingEvent { get; private set; }

            public RevokeStateVerifier()
            {
                this.IsRevokingEvent = true;
            }

            public override void Visit(SecurityScaleItemWeightNotFoundEvent @event)
            {
                this.IsRevokingEvent = false;
            }

            public override void Visit(SecurityScaleItemNotFoundEvent @event)
            {
                this.IsRevokingEvent = false;
            }

            public override void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
            {
                this.IsRevokingEvent = false;
            }
        }

        private readonly IDisposable subscription;
        private readonly RevokeStateVerifier revokeStateVerifier = new RevokeStateVerifier();

        public SecurityWeightMismatchAlertRevoker(Alert alert, IRevokedAlertDisposer revokedAlertDisposer, IObservable<SecurityScaleEvent> eventsStream) 
            : base(alert, revokedAlertDisposer)
        {
            this.subscription = eventsStream.Where(@event =>
                {
                    // A new instance is needed for each event because nothing sets the flag back
                    // to true. If one instance were reused after a mismatch event cleared it,
                    // every later event would also read false.
                    var verifier = new RevokeStateVerifier();
                    @event.Accept(verifier);
                    return verifier.IsRevokingEvent;
                })
                .Subscribe(@event =>
                {
                    this.Revoke();
                    this.subscription.Dispose();
                });
        }
    }
}
