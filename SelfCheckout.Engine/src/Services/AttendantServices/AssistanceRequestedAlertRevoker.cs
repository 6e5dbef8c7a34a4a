/*
 * Revokes an assistance-requested alert once the screen current in the navigation service is no
 * longer the awaiting-for-attendant view. The check runs on a timer, polling every two seconds.
 */
using System;
using System.Threading;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AssistanceRequestedAlertRevoker : AlertRevoker
	{
		private readonly Timer revokeConditionVerifyTimer;
		private readonly INavigationService navigationService;

		public AssistanceRequestedAlertRevoker(
			Alert alert, 
			IRevokedAlertDisposer revokedAlertDisposer, 
			INavigationService navigationService)
			: base(alert, revokedAlertDisposer)
		{
			this.navigationService = navigationService;
			// The first check runs 2000 ms after construction and then every 2000 ms until the
			// condition holds.
			revokeConditionVerifyTimer = new Timer(VerifyRevokeCondition, null, 2000, 2000);
		}

		private void VerifyRevokeCondition(object state)
		{
			if (!(navigationService.CurrentItem is AwaitingForAttendantViewModel))
			{
				// The timer is disposed before revoking, so no later ticks are scheduled.
				revokeConditionVerifyTimer.Dispose();
				Revoke();
			}
		}
	}
}
