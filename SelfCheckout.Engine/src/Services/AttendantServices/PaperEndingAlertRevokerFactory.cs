/*
 * Factory under alert id PaperEnding. It hands its cash register service to a new subscribing
 * revoker for each alert and disposer passed in.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class PaperEndingAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly LorleRelRegisterService cashRegisterService;

		public string AlertId => "PaperEnding";

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			return new PaperEndingAlertRevoker(alert, revokedAlertDisposer, cashRegisterService);
		}

		public PaperEndingAlertRevokerFactory(LorleRelRegisterService cashRegisterService)
		{
			this.cashRegisterService = cashRegisterService;
		}
	}
}
