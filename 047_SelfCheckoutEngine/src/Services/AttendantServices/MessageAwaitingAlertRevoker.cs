using System;
using System.Threading;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class MessageAwaitingAlertRevoker : AlertRevoker
	{
		private readonly Timer revokeConditionVerifyTimer;
		private readonly INavigationService navigationService;

		public MessageAwaitingAlertRevoker(
			Alert alert,
			Action<IAlertRevoker> revoke,
			INavigationService navigationService)
			: base(alert, revoke)
		{
			this.navigationService = navigationService;
			revokeConditionVerifyTimer = new Timer(VerifyRevokeCondition, null, 2000, 2000);
		}

		private void VerifyRevokeCondition(object state)
		{
			if (navigationService.CurrentItem is MessageViewModel)
			{
				revokeConditionVerifyTimer.Dispose();
				Revoke();
			}
		}
	}
}
