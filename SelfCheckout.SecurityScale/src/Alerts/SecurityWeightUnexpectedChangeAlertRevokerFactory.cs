/*
 * Builds one revoker for each alert, and every revoker subscribes to the same shared event stream.
 * AlertId ties this factory to the unexpected-weight-change alert.
 */
using System;

using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;

namespace SelfCheckout.SecurityScale.Alerts
{
    internal class SecurityWeightUnexpectedChangeAlertRevokerFactory : IAlertRevokerFactory
    {
        private readonly IObservable<SecurityScaleEvent> eventsStream;

        public string AlertId => SecurityScaleAlertRepository.SecurityWeightUnexpectedChange;

        /// <summary>
        /// Each call creates a new revoker that subscribes at construction, so each alert gets its
        /// own subscription.
        /// </summary>
        public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
        {
            return new SecurityWeightUnexpectedChangeAlertRevoker(alert, revokedAlertDisposer, eventsStream);
        }

        public SecurityWeightUnexpectedChangeAlertRevokerFactory(IObservable<SecurityScaleEvent> eventsStream)
        {
            this.eventsStream = eventsStream;
        }
    }
}
