/*
 * Factory under alert id AssistanceRequested. It gives its navigation service to a new polling
 * revoker for each alert and disposer passed in.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AssistanceRequestedAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly INavigationService navigationService;

		public string AlertId => "AssistanceRequested";

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			return new AssistanceRequestedAlertRevoker(alert, revokedAlertDisposer, navigationService);
		}

		public AssistanceRequestedAlertRevokerFactory(INavigationService navigationService)
		{
			this.navigationService = navigationService;
		}
	}
}
