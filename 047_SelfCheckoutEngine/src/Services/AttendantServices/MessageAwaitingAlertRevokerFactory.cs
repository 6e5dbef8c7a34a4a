using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class MessageAwaitingAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly INavigationService navigationService;

		public string AlertId => "MessageAwaiting";

		public IAlertRevoker Create(Alert alert, Action<IAlertRevoker> revoke)
		{
			return new MessageAwaitingAlertRevoker(alert, revoke, navigationService);
		}

		public MessageAwaitingAlertRevokerFactory(INavigationService navigationService)
		{
			this.navigationService = navigationService;
		}
	}
}
