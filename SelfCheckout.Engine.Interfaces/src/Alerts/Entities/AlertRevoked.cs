/*
 * Reports a withdrawn alert, paired with the alerts still active after it.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.Interfaces.Alerts.Entities
{
   public class AlertRevoked : AlertChange
   {
      public Alert Alert { get; }

      public AlertRevoked(Alert revokedAlert, IEnumerable<Alert> activeAlerts) : base(activeAlerts)
      {
         Alert = revokedAlert;
      }
   }
}
