/*
 * Keeps watching the scale after it was found not empty, until it reads zero. Activation stores
 * the triggering not-empty event, which the first poll passes to the customer message, and
 * disposes the add-task signaler. Each poll marks InProgress around the device zero check. Success
 * publishes a reconcile-end event and fires NoActivity with a weight-reconciled event. A timeout
 * or general error leaves the state waiting, and any other status throws a device error.
 */
using Caliburn.Micro;

using Core.Types;

using SelfCheckout.CashRegister;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.GarvoTix.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;

namespace SelfCheckout.GarvoTix.States
{
    internal class ScaleNotEmptyMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Null when the state was activated by an event of another type, because OnActivating uses
        /// a soft cast.
        /// </summary>
        private SecurityScaleNotEmptyEvent scaleNotEmptyEvent;

        public ScaleNotEmptyMonitoringState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
        }

        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(EventAggregator, scaleNotEmptyEvent);
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            ZeroWeightResult result;
            try
            {
                // Lets the base class interrupt the zero check on deactivation; the finally block
                // clears it even if the check throws.
                InProgress = true;
                result = CheckForZeroWeight();
            }
            finally
            {
                InProgress = false;
            }

            switch (result.Status)
            {
                case OperationResult.OperationStatusType.Success:
                    // The reconcile-end event is published on the UI thread before the trigger
                    // fires.
                    EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
                    context.Fire(SecurityScaleStateTrigger.NoActivity, new SecurityScaleWeightReconciledEvent());
                    break;
                case OperationResult.OperationStatusType.FinishedByTimeout:
                    // just do nothing
                    break;
                case OperationResult.OperationStatusType.GeneralError:
                    break;
                default:
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Runs in Activate before the event is added to the history. PublishCustomerEvent
            // reads this value on the first poll.
            scaleNotEmptyEvent = @event as SecurityScaleNotEmptyEvent;
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        /// <summary>
        /// Maps the device zero check into ZeroWeightResult; the caller reads only Status.
        /// </summary>
        private ZeroWeightResult CheckForZeroWeight()
        {
            var operationResult = SecurityScaleDevice.IsZero();
            return new ZeroWeightResult
                       {
                           OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                           Errors = Converters.Convert(operationResult.Errors),
                           Status = (OperationResult.OperationStatusType)operationResult.Status
                       };
        }
    }
}
