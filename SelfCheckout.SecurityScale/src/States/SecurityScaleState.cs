/*
 * Base for security scale states, where public entry points call abstract hooks in a fixed order.
 * Activation runs OnActivating, records the event in the context history, then runs OnActivated.
 * Deactivation runs OnDeactivating, sets the deactivated flag, interrupts a running weighing, then
 * runs OnDeactivated. Each weight check publishes the state's customer event once per instance
 * before delegating, and is skipped once the state is deactivated. ConfirmWeight ends reconciling
 * and fires the next trigger on the context.
 */
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Events;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Events;

namespace SelfCheckout.SecurityScale.States
{
    internal abstract class SecurityScaleState : ISecurityScaleState
    {
        /// <summary>
        /// Each flag has its own lock, and reads and writes go through the locked properties below.
        /// </summary>
        private readonly object syncObj = new object();
        private readonly object syncCall = new object();
        private bool inProgress;
        private bool deactivated;
        /// <summary>
        /// Set after the first PublishCustomerEvent, so later checks on the same instance skip
        /// publishing.
        /// </summary>
        private bool customerEventPublished;

        public string Name => GetType().Name;

        public void CheckForWeightChange(SecurityScaleContext context)
        {
            // Once Deactivate has set the flag, a check returns at once without publishing or
            // checking.
            if (Deactivated)
                return;

            if (!customerEventPublished)
            {
                PublishCustomerEvent(context);
                customerEventPublished = true;
            }

            OnCheckForWeightChange(context);
        }

        public virtual void ConfirmWeight(SecurityScaleContext context)
        {
            // Any pending scale operation is stopped before the current weight is confirmed, and
            // the end of reconciling is announced only after both steps.
            context.WeighingController.InterruptPendingOperation();
            context.WeighingController.ConfirmScalesWeight();
            context.EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());

            // ReceiptCreated is fired only for an existing receipt with at least one position; a
            // null or empty receipt gives NoReceiptCreated.
            var nextTrigger = context.CashRegisterService.Receipt != null && context.CashRegisterService.Receipt.Positions.Any()
                ? SecurityScaleStateTrigger.ReceiptCreated
                : SecurityScaleStateTrigger.NoReceiptCreated;

            context.Fire(nextTrigger, new SecurityScaleWeightReconciledEvent());
        }

        public void Activate(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            OnActivating(context, @event);
            // The event is recorded between the two hooks, so OnActivated runs after the context
            // history has been updated.
            context.UpdateEventHistory(@event);
            OnActivated(context, @event);
        }

        public void Deactivate(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            OnDeactivating(context, @event);
            // The flag is set before the interrupt, so new checks return early while the one
            // already running is interrupted.
            Deactivated = true;
            InterruptPendingOperation(context);
            OnDeactivated(context, @event);
        }

        protected void InterruptPendingOperation(SecurityScaleContext context)
        {
            // Interrupts only while a subclass has marked a weighing call as in progress.
            if (InProgress)
                context.WeighingController.InterruptPendingOperation();
        }

        protected bool Deactivated
        {
            get { lock (syncObj) return deactivated; }
            set { lock (syncObj) deactivated = value; }
        }

        protected bool InProgress
        {
            get { lock (syncCall) return inProgress; }
            set { lock (syncCall) inProgress = value; }
        }

        protected abstract void PublishCustomerEvent(SecurityScaleContext context);

        protected abstract void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event);

        protected abstract void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event);

        protected abstract void OnCheckForWeightChange(SecurityScaleContext context);

        protected abstract void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event);

        protected abstract void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event);
    }
}
