/*
 * Change events for the attendant alert list. The abstract base carries the alerts active after
 * the change, and the two subclasses add the single alert that was revoked or invoked.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.AttendantNotification.Alerts;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public abstract class AlertChange
	{
		/// <summary>
		/// Stored exactly as passed to the constructor.
		/// </summary>
		public IEnumerable<Alert> ActiveAlerts { get; }

		protected AlertChange(IEnumerable<Alert> activeAlerts)
		{
			ActiveAlerts = activeAlerts;
		}
	}

	public class AlertRevoked : AlertChange
	{
		public Alert Alert { get; }

		public AlertRevoked(Alert revokedAlert, IEnumerable<Alert> activeAlerts)
			: base(activeAlerts)
		{
			Alert = revokedAlert;
		}
	}

	public class AlertInvoked : AlertChange
	{
		public Alert Alert { get; }

		public AlertInvoked(Alert invokedAlert, IEnumerable<Alert> activeAlerts)
			: base(activeAlerts)
		{
			Alert = invokedAlert;
		}
	}
}
