/*
 * Default revoker: it removes an alert when the checkout state service activates a state triggered
 * by a closed or voided transaction, then stops listening.
 */
using System;
using System.Reactive.Disposables;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class StandardAlertRevoker : AlertRevoker
	{
		private readonly IDisposable subscription;

		public StandardAlertRevoker(
			Alert alert,
			IRevokedAlertDisposer revokedAlertDisposer, 
			IScoStateService scoStateService)
			: base(alert, revokedAlertDisposer)
		{
			// The SingleAssignmentDisposable is stored before subscribing, so the callback can
			// dispose it even if it fires during Subscribe. The inner subscription is then
			// disposed as soon as it is assigned.
			var revokeSubscription = new SingleAssignmentDisposable();
			subscription = revokeSubscription;
			revokeSubscription.Disposable = scoStateService.AsObservable().Subscribe(ssc =>
			{
				// Any state change other than an activation is ignored.
				if (!(ssc is ScoStateActivation)) { return; }

				if (ssc.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionClosed || 
					ssc.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionVoided)
				{
					Revoke();
					subscription?.Dispose();
				}
			});
		}
	}
}
