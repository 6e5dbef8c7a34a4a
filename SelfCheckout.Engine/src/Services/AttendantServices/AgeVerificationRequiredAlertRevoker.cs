/*
 * Revokes an age-verification alert in one of two cases: the cash register service reports an
 * adult customer, or the checkout state service activates a state triggered by a closed or voided
 * transaction. Both services are watched together, the first true result revokes the alert, and
 * the subscription then ends.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AgeVerificationRequiredAlertRevoker : AlertRevoker
	{
		private readonly IDisposable _subscription;

		public AgeVerificationRequiredAlertRevoker(
			Alert alert,
			IRevokedAlertDisposer revokedAlertDisposer,
			IScoStateService scoStateService,
			LorleRelRegisterService cashRegisterService)
			: base(alert, revokedAlertDisposer)
		{
			// CombineLatest yields nothing until both sources have emitted once, then re-evaluates
			// on each emission from either. DistinctUntilChanged and Where pass only a change to
			// true, and Take(1) completes after the first one.
			_subscription = cashRegisterService.AsObservable()
				.CombineLatest(scoStateService.AsObservable(), (crService, ssc)
					=>
					{
						// A missing or false IsAnAdult does not decide anything; the state check
						// below can still allow revocation.
						if (crService.IsAnAdult.HasValue)
						{
							if (crService.IsAnAdult.Value) { return true; }
						}

						if (ssc is ScoStateActivation)
						{
							if (ssc.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionClosed ||
							    ssc.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionVoided)
							{
								return true;
							}
						}

						return false;
					})
				.DistinctUntilChanged()
				.Where(canBeRevoked => canBeRevoked)
				.Take(1)
				.SubscribeOn(new TaskPoolScheduler(Task.Factory))
				.Subscribe(canBeRevoked =>
				{
					if (canBeRevoked)
					{
						Revoke();
						// The null-conditional guards against the callback running before the
						// constructor has stored the subscription in the field.
						_subscription?.Dispose();
					}
				});
		}
	}
}
