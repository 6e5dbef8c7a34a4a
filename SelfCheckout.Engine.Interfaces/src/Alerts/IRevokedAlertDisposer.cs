/*
 * Single operation receiving an Alert to dispose of; returns nothing.
 */
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Engine.Interfaces.Alerts
{
	public interface IRevokedAlertDisposer
	{
		void Dispose(Alert alert);
	}
}
