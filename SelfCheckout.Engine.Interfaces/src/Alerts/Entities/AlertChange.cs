/*
 * Base for alert change notices, carrying the alerts still active. The sequence is kept as passed
 * and is not copied.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.Interfaces.Alerts.Entities
{
   public abstract class AlertChange
   {
      public IEnumerable<Alert> ActiveAlerts { get; }

      protected AlertChange(IEnumerable<Alert> activeAlerts)
      {
         ActiveAlerts = activeAlerts;
      }
   }
}
