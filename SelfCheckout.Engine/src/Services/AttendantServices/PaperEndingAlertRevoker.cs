/*
 * Revokes the paper-ending alert on the first cash register service update that reports paper is
 * no longer ending.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class PaperEndingAlertRevoker : AlertRevoker
	{
		private readonly IDisposable subscription;

		public PaperEndingAlertRevoker(
			Alert alert,
			IRevokedAlertDisposer revokedAlertDisposer,
			LorleRelRegisterService cashRegisterService)
			: base(alert, revokedAlertDisposer)
		{
			subscription = cashRegisterService.AsObservable().Subscribe(service =>
			{
				if (!service.IsPaperEnding)
				{
					Revoke();
					// Ends the subscription so later updates cannot revoke again.
					subscription.Dispose();
				}
			});
		}
	}
}
