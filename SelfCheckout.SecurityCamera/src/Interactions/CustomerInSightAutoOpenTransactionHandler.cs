/*
 * Opens a transaction automatically when a customer comes into camera view after the previous
 * customer has left. Three subscriptions on the state service control this. A closed or voided
 * transaction starts a watch for a customer-out-of-sight event, and a payment request or an opened
 * transaction stops that watch. The first out-of-sight event replaces the watch with auto-open
 * monitoring, which combines camera events with attendant-mode and state changes. When a customer
 * is in sight, the state is AwaitingCustomer and Executing, and attended mode is off, a timer of
 * OpenTransactionTimeout milliseconds requests the TransactionOpened transition.
 */
using SelfCheckout.SecurityCamera.Interfaces;
using SelfCheckout.SecurityCamera.Events;
using System;
using SelfCheckout.SecurityCamera.Configurations;
using Core.Types;
using SelfCheckout.Engine.Services.Interfaces;
using System.Reactive.Linq;
using SelfCheckout.SecurityCamera.Helpers;

namespace SelfCheckout.SecurityCamera.Interactions
{
	internal class CustomerInSightAutoOpenTransactionHandler : IObservable<SecurityCameraBeamEvent>
	{
		/// <summary>
		/// The pending auto-open timer. Disposing it when the combined condition turns false
		/// cancels the open before it fires.
		/// </summary>
		private IDisposable timerDisposable;
		private IDisposable autoOpenTransactionSubscription;
		private IDisposable customerOutOfSightSubscription;

		private readonly AutoOpenTransactionBehaviorConfiguration configuration;
		private readonly IScoStateService scoStateService;
		private readonly ISecurityCameraServiceAggregator securityCameraServiceAggregator;
		private readonly System.Reactive.Subjects.Subject<SecurityCameraBeamEvent> securityCameraBeamEventStream = new System.Reactive.Subjects.Subject<SecurityCameraBeamEvent>();

		public CustomerInSightAutoOpenTransactionHandler(
			[NotNull] AutoOpenTransactionBehaviorConfiguration configuration,
			[NotNull] IScoStateService scoStateService,
			[NotNull] ISecurityCameraServiceAggregator securityCameraServiceAggregator)
		{
			this.configuration = configuration;
			this.scoStateService = scoStateService;
			this.securityCameraServiceAggregator = securityCameraServiceAggregator;

			scoStateService
				.Where<ScoStateChange>(change => change is ScoStateProcessing)
				.Where(change => change.TransitionTrigger.IsTransactionClosedTrigger() || change.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionVoided)
				.Subscribe(change => { StartCustomerOutOfSightMonitoring(); });

			scoStateService
				.Where<ScoStateChange>(change => change is ScoStateProcessing)
				.Where(change => change.TransitionTrigger.Type == ScoStateTransitionTriggerType.PaymentRequested)
				.Subscribe(change => { StopCustomerOutOfSightMonitoring(); });

			scoStateService
				.Where<ScoStateChange>(change => change is ScoStateProcessing)
				.Where(change => change.TransitionTrigger.IsTransactionOpenedTrigger()) // gdy otwarta jest transakacja, to zatrzymujemy monitorowanie
				.Subscribe(change => { StopCustomerOutOfSightMonitoring(); });
		}

		public IDisposable Subscribe(IObserver<SecurityCameraBeamEvent> observer) => securityCameraBeamEventStream.Subscribe(observer);


		private void StartCustomerOutOfSightMonitoring()
		{
			// The null check means repeated closed or voided triggers start only one watch.
			if (customerOutOfSightSubscription == null)
			{
				// With the type-only comparer, a run of consecutive events of the same type counts
				// once, so an out-of-sight event passes only when the previous event was of
				// another type.
				customerOutOfSightSubscription = securityCameraServiceAggregator
					.DistinctUntilChanged(new OnlyEventTypeSecurityCameraEventComparer())
					.Where(securityCameraEvent => securityCameraEvent is SecurityCameraCustomerOutOfSightEvent)
					.Subscribe(securityCameraEvent =>
					{
						// Stopping this watch before auto-open starts means only the first
						// out-of-sight event acts; another one needs a new closed or voided
						// trigger.
						StopCustomerOutOfSightMonitoring();
						StartAutoOpenTransactionMonitoring();
					});
			}
		}

		private void StartAutoOpenTransactionMonitoring()
		{
			if (autoOpenTransactionSubscription == null)
			{
				autoOpenTransactionSubscription = securityCameraServiceAggregator
					.DistinctUntilChanged(new OnlyEventTypeSecurityCameraEventComparer())
					.CombineLatest<SecurityCameraEvent, ScoAttendantModeChange, ScoStateChange, bool>(scoStateService, scoStateService, (newSecurityCameraEvent, attendantModeChange, scoStateChange) =>
					{
						if (attendantModeChange.NewMode.IsAttendedModeEnabled(out _)) // odfiltrowuje jeżeli wykryto włączenie SSS
						{
							return false;
						}

						if (scoStateChange is ScoStateProcessing processing)
						{
							// When the processing state is not AwaitingCustomer, auto-open
							// monitoring tears itself down from inside its own selector. The
							// out-of-sight watch is not restarted here.
							if (scoStateChange.StageProcessingRegistrator.ProcessingState.Type != ScoStateType.AwaitingCustomer)
							{
								StopAutoOpenTransactionMonitoring();
								return false;
							}

							// All four conditions must hold: the latest camera event is
							// customer-in-sight, and the service's current state is
							// AwaitingCustomer, in the Executing phase, with attended mode off.
							// These are read from the service directly, not from the combined
							// values.
							return newSecurityCameraEvent is SecurityCameraCustomerInSightEvent && scoStateService.CurrentState.Type == ScoStateType.AwaitingCustomer && 
								scoStateService.CurrentState.ActivityPhase == ScoStateActivityPhase.Executing && !scoStateService.CurrentState.IsAttendedModeEnabled(out _);
						}

						return false;
					})
					.DistinctUntilChanged()
					.Subscribe(isInStateOfAutoOpenTransaction =>
					{
						// After DistinctUntilChanged, a timer starts only on a change from false
						// to true and is cancelled on a change back. For example, a customer who
						// steps out before OpenTransactionTimeout elapses produces false, which
						// disposes the pending timer.
						if (isInStateOfAutoOpenTransaction == false)
						{
							timerDisposable?.Dispose();
						}
						else
						{
							// With OpenTransactionTimeout at 2000, the condition must stay true
							// for two unbroken seconds before the transition is requested.
							timerDisposable = Observable.Timer(TimeSpan.FromMilliseconds(configuration.OpenTransactionTimeout)).Subscribe(_ =>
							{
								timerDisposable.Dispose();
								// Monitoring ends before the transition is requested, so one stay
								// in view opens at most one transaction.
								StopAutoOpenTransactionMonitoring();
								scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionOpened);
							});
						}
					});
			}
		}

		/// <summary>
		/// Disposing the subscription and clearing the field lets
		/// StartAutoOpenTransactionMonitoring subscribe again, and calling this twice does no harm.
		/// </summary>
		private void StopAutoOpenTransactionMonitoring()
		{
			autoOpenTransactionSubscription?.Dispose();
			autoOpenTransactionSubscription = null;
		}

		/// <summary>
		/// Clearing the field re-arms the null check in StartCustomerOutOfSightMonitoring.
		/// </summary>
		private void StopCustomerOutOfSightMonitoring()
		{
			customerOutOfSightSubscription?.Dispose();
			customerOutOfSightSubscription = null;
		}
	}
}
