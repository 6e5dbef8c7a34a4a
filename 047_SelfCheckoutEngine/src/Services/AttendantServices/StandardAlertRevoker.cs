using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Services.AttendantServices.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class StandardAlertRevoker : AlertRevoker
	{
		private readonly IDisposable subscription;

		public StandardAlertRevoker(
			Alert alert,
			Action<IAlertRevoker> revoke, 
			IScoStateService scoStateService)
			: base(alert, revoke)
		{
			subscription = scoStateService.Subscribe(ssc =>
			{
				if (!(ssc is ScoStateActivation)) { return; }

				if (ssc.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionClosed || 
					ssc.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionVoided)
				{
					revoke(this);
					subscription?.Dispose();
				}
			});
		}
	}
}
