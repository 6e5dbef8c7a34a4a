/*
 * Builds a CustomerOwnBagTooHeavyAlertRevoker for an alert with the CustomerOwnBagTooHeavy id.
 * Each revoker gets the event stream injected here, so every revoker it creates subscribes
 * separately to that one shared stream.
 */
namespace SelfCheckout.SecurityScale.Alerts
{
    using System;
    using Engine.Interfaces.Alerts;
    using Engine.Interfaces.Alerts.Entities;
    using Interfaces.Events;

    class CustomerOwnBagTooHeavyAlertRevokerFactory : IAlertRevokerFactory
    {
        private readonly IObservable<SecurityScaleEvent> eventsStream;

        public string AlertId
        {
            get { return SecurityScaleAlertRepository.CustomerOwnBagTooHeavy; }
        }

        public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
        {
            return new CustomerOwnBagTooHeavyAlertRevoker(alert, revokedAlertDisposer, this.eventsStream);
        }

        public CustomerOwnBagTooHeavyAlertRevokerFactory(IObservable<SecurityScaleEvent> eventsStream)
        {
            this.eventsStream = eventsStream;
        }
    }
}
