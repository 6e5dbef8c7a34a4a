using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class PaperEndingAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly LorleRelRegisterService cashRegisterService;

		public string AlertId => "PaperEnding";

		public IAlertRevoker Create(Alert alert, Action<IAlertRevoker> revoke)
		{
			return new PaperEndingAlertRevoker(alert, revoke, cashRegisterService);
		}

		public PaperEndingAlertRevokerFactory(LorleRelRegisterService cashRegisterService)
		{
			this.cashRegisterService = cashRegisterService;
		}
	}
}
