/*
 * Factory registered under alert id AgeVerificationRequired. It holds the checkout state and cash
 * register services and passes them, with the given alert and disposer, to a new revoker.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AgeVerificationRequiredAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly IScoStateService scoStateService;
		private readonly LorleRelRegisterService cashRegisterService;

		public string AlertId => "AgeVerificationRequired";

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			// Each call builds a separate revoker, which starts watching both services right away
			// in its constructor.
			return new AgeVerificationRequiredAlertRevoker(alert, revokedAlertDisposer, scoStateService, cashRegisterService);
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
