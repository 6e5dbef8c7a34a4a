/*
 * Contract for an object that acts on one specific alert when Revoke runs.
 */
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Engine.Interfaces.Alerts
{
   public interface IAlertRevoker
   {
      Alert AlertToRevoke { get; }

      void Revoke();
   }
}
