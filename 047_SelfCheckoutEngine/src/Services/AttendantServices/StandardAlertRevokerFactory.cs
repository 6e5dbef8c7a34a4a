using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class StandardAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly IScoStateService scoStateService;

		public string AlertId => string.Empty;

		public IAlertRevoker Create(Alert alert, Action<IAlertRevoker> revoke)
		{
			return new StandardAlertRevoker(alert, revoke, scoStateService);
		}

		public StandardAlertRevokerFactory(
			IScoStateService scoStateService)
		{
			this.scoStateService = scoStateService;
		}
	}
}
