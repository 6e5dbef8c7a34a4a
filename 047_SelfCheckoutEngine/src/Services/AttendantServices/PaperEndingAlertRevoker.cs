using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class PaperEndingAlertRevoker : AlertRevoker
	{
		private readonly IDisposable subscription;

		public PaperEndingAlertRevoker(
			Alert alert,
			Action<IAlertRevoker> revoke,
			LorleRelRegisterService cashRegisterService)
			: base(alert, revoke)
		{
			subscription = cashRegisterService.Subscribe(service =>
			{
				if (!service.IsPaperEnding)
				{
					revoke(this);
					subscription.Dispose();
				}
			});
		}
	}
}
