/*
 * Builds, for each raised age-confirmation alert, a revoker that watches the cash register service
 * and the SCO state service together. The revoker revokes the alert once the age is confirmed, the
 * transaction is closed or voided, or no age-restricted article is left on the receipt. The
 * factory holds the two shared services and hands them to every revoker it creates. Each revoker
 * subscribes in its constructor and stops after its first revocation.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.Alerts
{
	internal class AgeConfirmationRequiredAlertRevoker : AlertRevoker
	{
		private readonly IDisposable subscription;

		public AgeConfirmationRequiredAlertRevoker(
			Alert alert,
			IRevokedAlertDisposer revokedAlertDisposer,
			IScoStateService scoStateService,
			LorleRelRegisterService cashRegisterService)
			: base(alert, revokedAlertDisposer)
		{
			// CombineLatest emits nothing until both services have emitted once, and then it
			// re-evaluates on every emission from either one. The checks run in order, so a
			// confirmed age decides the result before the state or receipt is looked at. Example:
			// a receipt with one position whose article has MinimumCustomerAge 18 gives false, and
			// removing that position gives true.
			subscription = cashRegisterService.AsObservable().CombineLatest(scoStateService.AsObservable(), (crService, ssc) =>
					{
						//If the cashier already confirmed that customer is adult/old enough this alert should be revoked
						if (crService.IsAnAdult is bool isRestrictedArticleRelevant && isRestrictedArticleRelevant)
						{
							return true;
						}

						// Condition added to revoke alert due to unconfirmed age restriction while closing the receipt
						if (ssc is ScoStateActivation scoStateActivation &&
							 (scoStateActivation.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionClosed ||
							  scoStateActivation.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionVoided))
						{
							return true;
						}
						
						//If there is no age restricted article on receipt this alert should be revoked
						return crService.Receipt == null || !crService.Receipt.Positions.Any(x => x.Article.MinimumCustomerAge > 0);
					})
				.DistinctUntilChanged()
				.Where(canBeRevoked => canBeRevoked)
				.Take(1)
				.SubscribeOn(new TaskPoolScheduler(Task.Factory))
				.Subscribe(canBeRevoked =>
				{
					// Where already drops false results and Take(1) ends the sequence after the
					// first true, so Revoke runs at most once per revoker.
					if (canBeRevoked)
					{
						Revoke();
						subscription?.Dispose();
					}
				});
		}
	}

	internal class AgeConfirmationRequiredAlertRevokerFactory : IAlertRevokerFactory
	{
		private readonly IScoStateService scoStateService;
		private readonly LorleRelRegisterService cashRegisterService;

		/// <summary>
		/// Identifies which alert kind the revokers from this factory handle.
		/// </summary>
		public string AlertId => "AgeConfirmationRequired";

		public IAlertRevoker Create(Alert alert, IRevokedAlertDisposer revokedAlertDisposer)
		{
			return new AgeConfirmationRequiredAlertRevoker(alert, revokedAlertDisposer, scoStateService, cashRegisterService);
		}

		public AgeConfirmationRequiredAlertRevokerFactory(
			IScoStateService scoStateService,
			LorleRelRegisterService cashRegisterService)
		{
			this.scoStateService = scoStateService;
			this.cashRegisterService = cashRegisterService;
		}
	}
}
