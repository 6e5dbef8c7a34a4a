/*
 * Factory under alert id MessageAwaiting. It gives its navigation service to a new timer-driven
 * revoker for each alert and disposer it receives.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class MessageAwaitingAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly INavigationService navigationService;

		public string AlertId => "MessageAwaiting";

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			return new MessageAwaitingAlertRevoker(alert, revokedAlertDisposer, navigationService);
		}

		public MessageAwaitingAlertRevokerFactory(INavigationService navigationService)
		{
			this.navigationService = navigationService;
		}
	}
}
