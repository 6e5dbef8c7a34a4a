/*
 * Picks one cash-register state provider to drive the self-checkout state machine, and republishes
 * that provider's receipt changes to observers of this class. Each provider gets a monitor holding
 * a rating, its last state and a controller. Every state change from any provider recalculates
 * that provider's rating and elects the highest-rated provider as active. When the active provider
 * changes, the old controller is deactivated before the new one is activated and given the current
 * state. Only the active controller turns register states into state-service transitions and feeds
 * receipts into the shared subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;

using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Events;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    /// <summary>
    /// Observers receive receipts only from whichever provider is active at the time; all election
    /// work runs under a single lock.
    /// </summary>
    internal class CashRegisterStateProviderActivityMonitor : IObservable<Receipt> {
        /// <summary>
        /// Per-provider bookkeeping: Rating decides the election and State caches the provider's
        /// last known register state.
        /// </summary>
        private class ProviderActivityMonitor {
            public int Rating { get; set; }

            public CashRegisterState State { get; set; }

            public ProviderActivityController Controller { get; }

            public ProviderActivityMonitor([Core.Types.NotNull]ProviderActivityController controller, int initialRating) {
                this.Controller = controller;
                this.Rating = initialRating;
            }
        }

        /// <summary>
        /// Owns the receipt subscription of one provider while that provider is active; subclasses
        /// decide how register states map to transitions.
        /// </summary>
        private abstract class ProviderActivityController {
            private readonly List<IDisposable> subscriptions = new List<IDisposable>();

            private readonly LorleRelRegisterStateProvider provider;
            private readonly Action<Receipt> executeOnReceiptChanged;

            protected ProviderActivityController(LorleRelRegisterStateProvider provider, Action<Receipt> executeOnReceiptChanged) {
                this.provider = provider;
                this.executeOnReceiptChanged = executeOnReceiptChanged;
            }

            public abstract void OnStateChange(CashRegisterState newState);

            protected abstract void InternalOnActivate();
            protected abstract void InternalOnDeactivate();

            /// <summary>
            /// Subscribes to the provider's receipt changes first, then runs the subclass hook.
            /// Each call adds one subscription, so it must be paired with OnDeactivate or receipts
            /// would be forwarded twice.
            /// </summary>
            public void OnActivate() {
                var receiptChangedSubscription = this.provider.Subscribe(
                    (CashRegisterReceiptChange change) => {
                        executeOnReceiptChanged(change.NewReceipt);
                    });

                subscriptions.Add(receiptChangedSubscription);

                this.InternalOnActivate();
            }

            /// <summary>
            /// Runs the subclass hook, then disposes and forgets every receipt subscription so a
            /// deactivated provider stops feeding receipts.
            /// </summary>
            public void OnDeactivate() {
                this.InternalOnDeactivate();

                this.subscriptions.ForEach((s) => { s.Dispose(); });
                this.subscriptions.Clear();
            }
        }

        /// <summary>
        /// For a provider acting as a customer self-checkout unit, only workstation open/close is
        /// signalled: Disconnected and Idle close it, IdleTransaction opens it, and every other
        /// state is ignored.
        /// </summary>
        private class OperatingAsCustomerSelfCheckoutUnitProviderActivityController : ProviderActivityController {
            private readonly IScoStateService scoStateService;

            public OperatingAsCustomerSelfCheckoutUnitProviderActivityController(LorleRelRegisterStateProvider provider, IScoStateService scoStateService, Action<Receipt> executeOnReceiptChanged) 
                : base(provider, executeOnReceiptChanged) {
                    this.scoStateService = scoStateService;
            }

            public override void OnStateChange(CashRegisterState newState) {
                switch (newState) {
                    case CashRegisterState.Disconnected:
                    case CashRegisterState.Idle:
                        this.scoStateService.RequestTransition(ScoStateTransitionTriggerType.WorkstationClosed);
                        break;
                    case CashRegisterState.IdleTransaction:
                        this.scoStateService.RequestTransition(ScoStateTransitionTriggerType.WorkstationOpened);
                        break;
                    default:
                        break;
                }
            }

            protected override void InternalOnActivate() { }
            protected override void InternalOnDeactivate() { }
        }

        /// <summary>
        /// For a provider not acting as a customer self-checkout unit, transaction and payment
        /// states are also signalled, besides workstation open/close.
        /// </summary>
        private class OperatingAsNonCustomerSelfCheckoutUnitProviderActivityController : ProviderActivityController {
            private readonly IScoStateService scoStateService;

            public OperatingAsNonCustomerSelfCheckoutUnitProviderActivityController(
                LorleRelRegisterStateProvider provider, 
                IScoStateService scoStateService,
                Action<Receipt> executeOnReceiptChanged
            ) : base(provider, executeOnReceiptChanged) {
                this.scoStateService = scoStateService;
            }

            public override void OnStateChange(CashRegisterState newState) {
                switch (newState) {
                    case CashRegisterState.Disconnected:
                    case CashRegisterState.Idle:
                        this.scoStateService.RequestTransition(ScoStateTransitionTriggerType.WorkstationClosed);
                        break;
                    case CashRegisterState.IdleTransaction:
                        this.scoStateService.RequestTransition(ScoStateTransitionTriggerType.WorkstationOpened);
                        break;
                    case CashRegisterState.OpenTransaction:
                        this.scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionOpened);
                        break;
                    case CashRegisterState.Payment:
                        this.scoStateService.RequestTransition(ScoStateTransitionTriggerType.PaymentRequested);
                        break;
                    default:
                        break;
                }
            }

            protected override void InternalOnActivate() { }
            protected override void InternalOnDeactivate() { }
        }

        /// <summary>
        /// Null until the first state change arrives from any provider; the first election
        /// therefore always activates a controller.
        /// </summary>
        private LorleRelRegisterStateProvider activeProvider;
        private readonly IScoStateService scoStateService;
        private readonly Dictionary<LorleRelRegisterStateProvider, ProviderActivityMonitor> activityMonitors = new Dictionary<LorleRelRegisterStateProvider, ProviderActivityMonitor>();

        /// <summary>
        /// Starts with null, so a new subscriber immediately receives null if no receipt has
        /// arrived yet, otherwise the latest receipt.
        /// </summary>
        private readonly BehaviorSubject<Receipt> receiptSubject = new BehaviorSubject<Receipt>(null);

        private readonly object syncObject = new object();

        /// <summary>
        /// A provider listed twice makes Dictionary.Add throw, because each provider is a key.
        /// </summary>
        public CashRegisterStateProviderActivityMonitor(
            IScoStateService scoStateService,
            IEnumerable<LorleRelRegisterStateProvider> stateProviders
        ) {
            this.scoStateService = scoStateService;

            stateProviders.ToList().ForEach((sp) => {
                this.activityMonitors.Add(sp, this.CreateProviderActivityMonitor(sp));

                // All providers report state changes to the same handler; whether a change matters
                // is decided there.
                sp.Subscribe<CashRegisterStateChange>(this.OnCashRegisterStateChanged);
            });
        }

        public IDisposable Subscribe(IObserver<Receipt> observer) {
            return this.receiptSubject.Subscribe(observer);
        }

        /// <summary>
        /// Only the notifier's rating and state are refreshed; other monitors keep the values from
        /// their own last change.
        /// </summary>
        private void OnCashRegisterStateChanged(CashRegisterStateChange change) {
            lock (this.syncObject) {
                this.activityMonitors[change.Notifier].Rating = this.CalculateProviderRating(change.Notifier);
                this.activityMonitors[change.Notifier].State = change.NewState;

                // Highest rating wins. Ties keep the order in which the dictionary enumerates its
                // entries, so among equally rated providers the earliest enumerated one stays
                // first.
                var newActiveProvider = this.activityMonitors
                    .OrderByDescending(kvp => kvp.Value.Rating)
                    .Select(kvp => kvp.Key)
                    .First();

                // Deactivating before activating ensures that at most one provider's receipts
                // reach the subject at any moment.
                if (this.activeProvider != newActiveProvider) {
                    if (this.activeProvider != null) {
                        activityMonitors[this.activeProvider].Controller.OnDeactivate();
                    }

                    this.activeProvider = newActiveProvider;
                    // A newly elected provider that is not the notifier may have a stale cached
                    // state, so its current State is read before it is applied.
                    if (this.activeProvider != change.Notifier) {
                        this.activityMonitors[this.activeProvider].State = this.activeProvider.State;
                    }
                    activityMonitors[this.activeProvider].Controller.OnActivate();
                    activityMonitors[this.activeProvider].Controller.OnStateChange(this.activityMonitors[this.activeProvider].State);
                } else if (this.activeProvider == change.Notifier) {
                    // The active provider is unchanged: its own changes are forwarded, while
                    // changes from inactive providers only update their rating and cached state.
                    activityMonitors[this.activeProvider].Controller.OnStateChange(this.activityMonitors[this.activeProvider].State);
                }
            }
        }

        /// <summary>
        /// Connected adds 2 and customer-unit mode adds 1. For example, connected customer unit =
        /// 3, connected other = 2, disconnected customer unit = 1, disconnected other = 0, so any
        /// connected provider outranks every disconnected one.
        /// </summary>
        private int CalculateProviderRating(LorleRelRegisterStateProvider stateProvider) {
            int result = 0;

            result += stateProvider.State == CashRegisterState.Disconnected ? 0 : 2;
            result += stateProvider.OperatesAsCustomerSelfCheckoutUnit ? 1 : 0;

            return result;
        }

        /// <summary>
        /// The controller type is fixed here from OperatesAsCustomerSelfCheckoutUnit; both kinds
        /// push receipts into the same subject.
        /// </summary>
        private ProviderActivityMonitor CreateProviderActivityMonitor(LorleRelRegisterStateProvider stateProvider) {
            int rating = this.CalculateProviderRating(stateProvider);

            ProviderActivityController controller;

            if (stateProvider.OperatesAsCustomerSelfCheckoutUnit) {
                controller = new OperatingAsCustomerSelfCheckoutUnitProviderActivityController(stateProvider, this.scoStateService, (receipt) => {
                    this.receiptSubject.OnNext(receipt);
                });
            } else {
                controller = new OperatingAsNonCustomerSelfCheckoutUnitProviderActivityController(stateProvider, this.scoStateService, (receipt) => {
                    this.receiptSubject.OnNext(receipt);
                });
            }

            return new ProviderActivityMonitor(controller, rating);
        }
    }
}
