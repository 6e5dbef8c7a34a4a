/*
 * Provides the shared lifecycle for the security scale states. Activate subscribes to the scale
 * monitor, so each reported scale state is stored in a thread-safe holder that subclasses read as
 * the current scale weight. It then runs OnActivating, records the activating event in the
 * transaction history and runs OnActivated. CheckForWeightChange publishes the state's customer
 * event on its first call and delegates to OnCheckForWeightChange until Deactivate has run.
 * Deactivate drops the subscription before the subclass hooks and sets the flag between them.
 * ConfirmWeight publishes the reconcile end event and fires a trigger chosen by whether the
 * receipt has positions.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Entities;
using SelfCheckout.Tools;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal abstract class SecurityScaleState : ISecurityScaleState
    {
        #region Members

        protected IEventAggregator EventAggregator;

        protected readonly UniversalWeighingControllerBehaviorsConfiguration Configuration;

        /// <summary>
        /// Disposed in Deactivate, so later monitor updates no longer overwrite
        /// LastScaleStateChangedEvent.
        /// </summary>
        private IDisposable scaleStateChangedObserver;
        private bool inProgress;
        private bool deactivated;
        /// <summary>
        /// Set after the first publish and never cleared, so each instance prompts the customer
        /// once; it is read and written without a lock.
        /// </summary>
        private bool customerEventPublished;

        /// <summary>
        /// Deactivated and InProgress use separate locks, so the two flags never block each other.
        /// </summary>
        private readonly object syncObj = new object();
        private readonly object syncCall = new object();

        private readonly LorleRelRegisterService cashRegisterService;

        private readonly ScaleMonitor scaleMonitor;

        /// <summary>
        /// Starts with a non-null event, so checks that run before the first monitor notification
        /// read this default instead of failing.
        /// </summary>
        protected ThreadSafeValueAccessor<ScaleStateChangedEvent> LastScaleStateChangedEvent { get; } = new ThreadSafeValueAccessor<ScaleStateChangedEvent>(new ScaleStateChangedEvent(0));

        #endregion



        #region Constructors

        protected SecurityScaleState(
            [NotNull]UniversalWeighingControllerBehaviorsConfiguration configuration,
            [NotNull]IEventAggregator eventAggregator,
            [NotNull]LorleRelRegisterService cashRegisterService,
            [NotNull]ScaleMonitor scaleMonitor)
        {
            this.cashRegisterService = cashRegisterService;
            this.scaleMonitor = scaleMonitor;
            Configuration = configuration;
            EventAggregator = eventAggregator;
        }

        #endregion



        #region Properties

        protected bool Deactivated
        {
            get { lock (syncObj) { return deactivated; } }
            set { lock (syncObj) { deactivated = value; } }
        }

        protected bool InProgress
        {
            get { lock (syncCall) { return inProgress; } }
            set { lock (syncCall) { inProgress = value; } }
        }

        public string Name => GetType().Name;

        #endregion



        #region SecurityScaleState Members

        public void CheckForWeightChange(ISecurityScaleContext context)
        {
            // Once deactivated, checks do nothing; Activate does not reset the flag.
            if (Deactivated) { return; }

            if (!customerEventPublished)
            {
                PublishCustomerEvent(context);
                customerEventPublished = true;
            }

            OnCheckForWeightChange(context);
        }

        public virtual void ConfirmWeight(ISecurityScaleContext context)
        {
            EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
            // WeightReconciled when the receipt exists and has at least one position; a missing or
            // empty receipt gives NoActivity.
            SecurityScaleStateTrigger boundary = (cashRegisterService.Receipt != null && cashRegisterService.Receipt.Positions.Any() )
                    ? SecurityScaleStateTrigger.WeightReconciled
                    : SecurityScaleStateTrigger.NoActivity;
            context.Fire(boundary, new SecurityScaleWeightReconciledEvent());
        }

        public void Activate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Each notification replaces the stored event, so subclasses always see the most
            // recent reading.
            scaleStateChangedObserver = scaleMonitor
                                            .Subscribe(args =>
                                            {
                                                LastScaleStateChangedEvent.Value = args;
                                            });
            
            OnActivating(context, @event);
            // History is updated between the hooks: OnActivating sees the history without this
            // event, and OnActivated sees it with the event included.
            context.UpdateEventHistory(@event);
            OnActivated(context, @event);
        }

        public void Deactivate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Unsubscribing first keeps the stored reading fixed while the deactivation hooks read
            // it.
            scaleStateChangedObserver?.Dispose();

            OnDeactivating(context, @event);
            Deactivated = true;
            OnDeactivated(context, @event);
        }

        protected abstract void PublishCustomerEvent(ISecurityScaleContext context);
        protected abstract void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event);
        protected abstract void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event);
        protected abstract void OnCheckForWeightChange(ISecurityScaleContext context);
        protected abstract void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event);
        protected abstract void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event);

        #endregion
    }
}
