/*
 * Builds a revoker for a given alert and disposer, keyed by the string AlertId.
 */
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Engine.Interfaces.Alerts
{
   public interface IAlertRevokerFactory
   {
      string AlertId { get; }

      IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer);
   }
}
