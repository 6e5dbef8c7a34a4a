/*
 * Builds a SecurityWeightMismatchAlertRevoker for an alert with the SecurityWeightMismatch id.
 * Each revoker gets the event stream injected here, so every revoker it creates subscribes
 * separately to that one shared stream.
 */
namespace SelfCheckout.SecurityScale.Alerts
{
    using System;
    using Engine.Interfaces.Alerts;
    using Engine.Interfaces.Alerts.Entities;
    using Interfaces.Events;

    class SecurityWeightMismatchAlertRevokerFactory : IAlertRevokerFactory
    {
        private readonly IObservable<SecurityScaleEvent> eventsStream;

        public string AlertId
        {
            get { return SecurityScaleAlertRepository.SecurityWeightMismatch; }
        }

        public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
        {
            return new SecurityWeightMismatchAlertRevoker(alert, revokedAlertDisposer, this.eventsStream);
        }

        public SecurityWeightMismatchAlertRevokerFactory(IObservable<SecurityScaleEvent> eventsStream)
        {
            this.eventsStream = eventsStream;
        }
    }
}
