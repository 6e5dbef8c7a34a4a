using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AgeVerificationRequiredAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly IScoStateService scoStateService;
		private readonly LorleRelRegisterService cashRegisterService;

		public string AlertId => "AgeVerificationRequired";

		public IAlertRevoker Create(Alert alert, Action<IAlertRevoker> revoke)
		{
			return new AgeVerificationRequiredAlertRevoker(alert, revoke, scoStateService, cashRegisterService);
		}

		public AgeVerificationRequiredAlertRevokerFactory(
			IScoStateService scoStateService,
			LorleRelRegisterService cashRegisterService)
		{
			this.scoStateService = scoStateService;
			this.cashRegisterService = cashRegisterService;
		}
	}
}
