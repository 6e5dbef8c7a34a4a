/*
 * Creates, for each visual-confirmation alert, a revoker that combines the cash register and SCO
 * state streams. It revokes the alert once the customer is visually verified, the transaction is
 * closed or voided, or the receipt holds no article flagged VisualVerify or HighRisk. There is no
 * Take(1) here; the callback ends the stream by disposing the subscription right after revoking.
 * The factory only forwards its two services to each new revoker.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.Alerts
{
	internal class VisualConfirmationRequiredAlertRevoker : AlertRevoker
	{
		private readonly IDisposable subscription;

		public VisualConfirmationRequiredAlertRevoker(
			Alert alert,
			IRevokedAlertDisposer revokedAlertDisposer,
			IScoStateService scoStateService,
			LorleRelRegisterService cashRegisterService)
			: base(alert, revokedAlertDisposer)
		{
			// The SingleAssignmentDisposable is stored in the field before subscribing, so the
			// callback can dispose it even if it fires during Subscribe. Rx then disposes the
			// inner subscription as soon as it is assigned.
			var revokeSubscription = new SingleAssignmentDisposable();
			subscription = revokeSubscription;
			// Nothing is evaluated until both streams have emitted once. Example: positions A
			// (flagged VisualVerify) and B (unflagged) give false, and once A is removed the
			// result becomes true.
			revokeSubscription.Disposable = cashRegisterService.AsObservable().CombineLatest(scoStateService.AsObservable(), (crService, ssc) =>
					{
						//If the cashier already confirmed that it is right customer this alert should be revoked
						if (crService.IsVisuallyVerified is bool isConfirmationRequired && isConfirmationRequired)
						{
							return true;
						} 

						// Condition added to revoke alert due to unconfirmed visual while closing the receipt
						if (ssc is ScoStateActivation scoStateActivation &&
						    (scoStateActivation.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionClosed ||
						     scoStateActivation.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionVoided))
						{
							return true;
						}

						//If there is no visual verification required positions on the receipt this alert should be revoked
						return crService.Receipt == null || !crService.Receipt.Positions.Any(x => x.Article.VisualVerify || x.Article.HighRisk);
					})
				.DistinctUntilChanged()
				.SubscribeOn(new TaskPoolScheduler(Task.Factory))
				.Subscribe(canBeRevoked =>
				{
					// DistinctUntilChanged passes only changes of the result, so the first true
					// triggers Revoke and the disposal that follows stops any further evaluation.
					if (canBeRevoked)
					{
						Revoke();
						subscription?.Dispose();
					}
				});
		}
	}


	internal class VisualConfirmationRequiredAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly IScoStateService scoStateService;
		private readonly LorleRelRegisterService cashRegisterService;

		/// <summary>
		/// Identifies which alert kind the revokers from this factory handle.
		/// </summary>
		public string AlertId => "VisualConfirmationRequired";

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			return new VisualConfirmationRequiredAlertRevoker(alert, revokedAlertDisposer, scoStateService, cashRegisterService);
		}

		public VisualConfirmationRequiredAlertRevokerFactory(
			IScoStateService scoStateService,
			LorleRelRegisterService cashRegisterService)
		{
			this.scoStateService = scoStateService;
			this.cashRegisterService = cashRegisterService;
		}
	}
}
