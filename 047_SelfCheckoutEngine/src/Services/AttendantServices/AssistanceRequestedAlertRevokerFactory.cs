using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AssistanceRequestedAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly INavigationService navigationService;

		public string AlertId => "AssistanceRequested";

		public IAlertRevoker Create(Alert alert, Action<IAlertRevoker> revoke)
		{
			return new AssistanceRequestedAlertRevoker(alert, revoke, navigationService);
		}

		public AssistanceRequestedAlertRevokerFactory(INavigationService navigationService)
		{
			this.navigationService = navigationService;
		}
	}
}
