/*
 * Reports a raised alert, together with the active alerts held by the base class.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.Interfaces.Alerts.Entities
{
   public class AlertInvoked : AlertChange
   {
      public Alert Alert { get; }

      public AlertInvoked(Alert invokedAlert, IEnumerable<Alert> activeAlerts) : base(activeAlerts)
      {
         Alert = invokedAlert;
      }
   }
}
