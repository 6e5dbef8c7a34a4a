/*
 * State that watches the scale for weight changes the basket does not explain. Each check asks the
 * weighing controller to compare the scale with the transaction basket, and marks the call in
 * progress so that deactivation can interrupt it. An unexpected increase or decrease fires the
 * matching trigger on the context with the delta weight. No change does nothing, and any other
 * status is thrown as a device error.
 */
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Helpers.ScoStateAddWeightMismatch;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;

namespace SelfCheckout.SecurityScale.States
{
    internal class UnexpectedWeightChangeMonitoringState : SecurityScaleState
    {
        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
            UnexpectedWeightChangeResult result;
            try
            {
                // InProgress is reset in finally, so a call that throws does not leave later
                // deactivations interrupting a weighing that is no longer running.
                InProgress = true;
                result = context.WeighingController.CheckForUnexpectedWeightChange(context.Transaction.Basket);
            }
            finally
            {
                InProgress = false;
            }

            switch (result.Status)
            {
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Add:
                    OnUnexpectedAdd(context, result);
                    break;

                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Remove:
                    OnUnexpectedRemove(context, result);
                    break;

                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.NoChange:
                    break;

                default:
                    // Any other status is treated as a failure, and the result's errors are passed
                    // into the exception.
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        private void OnUnexpectedRemove(SecurityScaleContext context, UnexpectedWeightChangeResult result)
        {
            context.Fire(SecurityScaleStateTrigger.UnexpectedWeightDecrease, new SecurityScaleUnexpectedRemoveEvent(result.DeltaWeight));
        }

        private void OnUnexpectedAdd(SecurityScaleContext context, UnexpectedWeightChangeResult result)
        {
            context.Fire(SecurityScaleStateTrigger.UnexpectedWeightIncrease, new SecurityScaleUnexpectedAddEvent(result.DeltaWeight));
        }

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // The null-conditional call does nothing when no signaler is set.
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
