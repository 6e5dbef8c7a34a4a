/*
 * Supplies revokers for the customer-out-of-sight alert: the factory is keyed by the
 * CustomerOutOfSight id and wraps each alert together with the disposer it is given.
 */
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.SecurityCamera.Alerts
{
    internal class CustomerOutOfSightAlertRevokerFactory : IAlertRevokerFactory
    {
        public string AlertId => SecurityCameraAlertRepository.CustomerOutOfSight;

        public IAlertRevoker Create(
            Alert alert,
            IRevokedAlertDisposer revokedAlertDisposer)
        {
            return new CustomerOutOfSightAlertRevoker(alert, revokedAlertDisposer);
        }
    }
}
