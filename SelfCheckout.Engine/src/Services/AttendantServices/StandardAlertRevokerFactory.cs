/*
 * Factory with an empty alert id. It gives the checkout state service to a new transaction-end
 * revoker for each alert and disposer.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class StandardAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly IScoStateService scoStateService;

		public string AlertId => string.Empty;

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			return new StandardAlertRevoker(alert, revokedAlertDisposer, scoStateService);
		}

		public StandardAlertRevokerFactory(
			IScoStateService scoStateService)
		{
			this.scoStateService = scoStateService;
		}
	}
}
