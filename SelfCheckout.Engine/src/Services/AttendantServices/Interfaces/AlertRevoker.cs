/*
 * Base for alert revokers. It keeps the alert and a callback, and Revoke hands this revoker to
 * that callback; subclasses decide when to call it.
 */
using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;

namespace SelfCheckout.Engine.Services.AttendantServices.Interfaces
{
	public abstract class AlertRevoker : IAlertRevoker
	{
		private readonly Action<IAlertRevoker> revoke;

		public Alert AlertToRevoke { get; }

		public void Revoke() => revoke(this);

		protected AlertRevoker(Alert alert, Action<IAlertRevoker> revoke)
		{
			AlertToRevoke = alert;
			this.revoke = revoke;
		}
	}
}
