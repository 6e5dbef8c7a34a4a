/*
 * Waits for the bagging scale to read zero after it was found not empty, and keeps the not-empty
 * event for the customer prompt. Each check calls CheckForZeroWeight. Success publishes the
 * reconcile-end event on the UI thread and fires NoActivity with a reconciled event; a timeout or
 * an inactive device just keeps waiting, and any other status throws with the device errors.
 */
using Caliburn.Micro;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Events;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;

namespace SelfCheckout.SecurityScale.States
{
    internal class ScaleNotEmptyMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Set from the activating event with as, so an event of any other type leaves it null, and
        /// null is then passed to the customer publish.
        /// </summary>
        private SecurityScaleNotEmptyEvent scaleNotEmptyEvent;

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(context.EventAggregator, scaleNotEmptyEvent);
        }

        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
            ZeroWeightResult result;
            try
            {
                InProgress = true;
                result = context.WeighingController.CheckForZeroWeight();
            }
            finally
            {
                InProgress = false;
            }
            switch (result.Status)
            {
                case OperationResult.OperationStatusType.Success:
                    context.EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
                    context.Fire(SecurityScaleStateTrigger.NoActivity, new SecurityScaleWeightReconciledEvent());
                    break;
                case OperationResult.OperationStatusType.Timeout:
                    break;
                case OperationResult.OperationStatusType.DeviceInactiveState:
                    break;
                default:
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            scaleNotEmptyEvent = @event as SecurityScaleNotEmptyEvent;
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Disposes the add-task signaler if the context holds one.
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }
    }
}
