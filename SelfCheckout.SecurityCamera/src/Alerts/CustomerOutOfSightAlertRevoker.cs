/*
 * Gives the customer-out-of-sight alert its own revoker type, adding no members or behavior beyond
 * AlertRevoker.
 */
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.SecurityCamera.Alerts
{
	internal class CustomerOutOfSightAlertRevoker : AlertRevoker
	{
		#region Constructor

		/// <summary>
		/// Passes both arguments unchanged to the base constructor.
		/// </summary>
		public CustomerOutOfSightAlertRevoker(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
			: base(alert, revokedAlertDisposer)
		{
		}

		#endregion Constructor
	}
}
