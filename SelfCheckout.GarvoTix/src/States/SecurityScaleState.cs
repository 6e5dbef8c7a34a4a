/*
 * Shared base for the security-scale states that fixes the order of the activation, polling and
 * deactivation hooks each state fills in. Activate runs the pre-hook, records the event in the
 * context history, then runs the post-hook. Polling is skipped after deactivation and shows the
 * customer message only on the first poll. Deactivation sets the flag and interrupts any device
 * call that a subclass marked as in progress. ConfirmWeight accepts the bag-scale offset and picks
 * the next trigger based on whether the receipt has positions.
 */
using System.Linq;

using Caliburn.Micro;

using Core.Types;

using SelfCheckout.CashRegister;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;

namespace SelfCheckout.GarvoTix.States
{
    internal abstract class SecurityScaleState : ISecurityScaleState
    {
        protected ISecurityScaleDevice SecurityScaleDevice;

        protected IEventAggregator EventAggregator;

        private bool inProgress;

        private bool deactivated;

        /// <summary>
        /// Never reset in this class, so each instance publishes its customer message once.
        /// </summary>
        private bool customerEventPublished;

        private readonly LorleRelRegisterService cashRegisterService;

        /// <summary>
        /// Separate locks guard Deactivated and InProgress.
        /// </summary>
        private readonly object syncObj = new object();

        private readonly object syncCall = new object();

        protected SecurityScaleState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService)
        {
            SecurityScaleDevice = securityScaleDevice;
            EventAggregator = eventAggregator;
            this.cashRegisterService = cashRegisterService;
        }

        protected abstract void PublishCustomerEvent(ISecurityScaleContext context);

        protected abstract void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event);

        protected abstract void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event);

        protected abstract void OnCheckForWeightChange(ISecurityScaleContext context);

        protected abstract void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event);

        protected abstract void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event);

        /// <summary>
        /// Sends an interrupt only while a subclass has flagged a device call as running; otherwise
        /// nothing is sent to the device.
        /// </summary>
        protected void InterruptPendingOperation(ISecurityScaleContext context)
        {
            if (this.InProgress)
            {
                SecurityScaleDevice.InterruptPendingOperation();
            }
        }

        public string Name => this.GetType().Name;

        public void CheckForWeightChange(ISecurityScaleContext context)
        {
            // Once Deactivate has run, later polls return without touching the device.
            if (this.Deactivated)
            {
                return;
            }

            if (!customerEventPublished)
            {
                this.PublishCustomerEvent(context);
                customerEventPublished = true;
            }

            this.OnCheckForWeightChange(context);
        }

        public virtual void ConfirmWeight(ISecurityScaleContext context)
        {
            // Here the pending operation is interrupted without checking InProgress, before the
            // offset is confirmed.
            SecurityScaleDevice.InterruptPendingOperation();
            SecurityScaleDevice.ConfirmCurrentBagScaleWeightOffset();
            EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());

            // Example: a receipt with two positions fires WeightReconciled, while a null receipt
            // or one with no positions fires NoActivity.
            var stateTrigger = ((cashRegisterService.Receipt != null) && cashRegisterService.Receipt.Positions.Any()) ? SecurityScaleStateTrigger.WeightReconciled : SecurityScaleStateTrigger.NoActivity;
            context.Fire(stateTrigger, new SecurityScaleWeightReconciledEvent());
        }

        public void Activate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            this.OnActivating(context, @event);

            context.UpdateEventHistory(@event);

            this.OnActivated(context, @event);
        }

        public void Deactivate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            this.OnDeactivating(context, @event);

            // Set before the interrupt, so a poll that arrives afterwards returns early instead of
            // starting a new device call.
            this.Deactivated = true;
            this.InterruptPendingOperation(context);

            this.OnDeactivated(context, @event);
        }

        protected bool Deactivated
        {
            get
            {
                lock (syncObj)
                {
                    return this.deactivated;
                }
            }
            set
            {
                lock (syncObj)
                {
                    this.deactivated = value;
                }
            }
        }

        protected bool InProgress
        {
            get
            {
                lock (syncCall)
                {
                    return this.inProgress;
                }
            }
            set
            {
                lock (syncCall)
                {
                    this.inProgress = value;
                }
            }
        }
    }
}
