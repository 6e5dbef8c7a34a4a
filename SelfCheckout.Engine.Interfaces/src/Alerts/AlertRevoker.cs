/*
 * Pairs an alert with the disposer that removes it. Revoke hands AlertToRevoke to that disposer,
 * and does nothing when the disposer given to the constructor was null.
 */
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Engine.Interfaces.Alerts
{
   public abstract class AlertRevoker : IAlertRevoker
   {
      private readonly IRevokedAlertDisposer revokedAlertDisposer;

      public Alert AlertToRevoke { get; }

      public void Revoke()
      {
         revokedAlertDisposer?.Dispose(AlertToRevoke);
      }

      protected AlertRevoker(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
      {
         AlertToRevoke = alert;
         this.revokedAlertDisposer = revokedAlertDisposer;
      }
   }
}
