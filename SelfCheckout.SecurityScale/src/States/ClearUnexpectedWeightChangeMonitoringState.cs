/*
 * Waits for an unexpected weight change on the bagging scale to be cleared, and times how long
 * that takes. On activation, the signed delta between the context's real weight and the bag scale
 * reading picks an increase or decrease notifier and starts its measure, which OnDeactivated ends.
 * Each check asks the controller whether the change is cleared. Success signals reconciliation, a
 * timeout records a new add or remove event only when the delta has moved, and an overload while
 * weighing is recorded once until the next timeout.
 */
using System;
using SelfCheckout.Engine.Measures;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;

namespace SelfCheckout.SecurityScale.States
{
    internal class ClearUnexpectedWeightChangeMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Started in OnActivated and ended in OnDeactivated.
        /// </summary>
        private PerformanceIndicatorNotifier performanceNotifier;
        /// <summary>
        /// Signed delta last seen; an equal delta on timeout adds nothing to history.
        /// </summary>
        private int lastKnownDeltaWeight;
        /// <summary>
        /// Non-null while an overload event is already in history. Each timeout clears it, so a
        /// later overload is recorded again.
        /// </summary>
        private SecurityScaleWeightOverloadedEvent lastWeightOverloadedEvent;

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
        }

        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
            UnexpectedWeightChangeClearedResult result;
            try
            {
                InProgress = true;
                result = context.WeighingController.CheckForUnexpectedWeightChangeCleared(context.Transaction.Basket);
            }
            finally
            {
                InProgress = false;
            }
            switch (result.Status)
            {
                case OperationResult.OperationStatusType.Timeout:
                    OnTimeout(context);
                    break;
                case OperationResult.OperationStatusType.Success:
                    context.SignalWeightReconciled();
                    break;
                case OperationResult.OperationStatusType.DeviceInactiveState:
                    break;
                // Any other status goes to OnGeneralError, which throws unless the scale reports
                // an overload while weighing.
                default:
                    OnGeneralError(context, result);
                    break;
            }
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // A delta of zero counts as a decrease and gets the decrease notifier.
            lastKnownDeltaWeight = CalculateDeltaWeight(context);
            performanceNotifier = lastKnownDeltaWeight > 0
                ? CreateUnexpectedIncreasePerformanceIndicatorNotifier(context)
                : CreateUnexpectedDecreasePerformanceIndicatorNotifier(context);
            performanceNotifier.StartMeasure();
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            performanceNotifier?.EndMeasure();

            context.ScoStateRemoveTaskCompletionSignaler?.Dispose();
        }

        /// <summary>
        /// Example with a last delta of 200: a delta of 150 records an unexpected add of 150, -100
        /// records an unexpected remove of 100, and 0 records a remove of 0.
        /// </summary>
        private void OnTimeout(SecurityScaleContext context)
        {
            context.UpdateWeightStatistics();
            lastWeightOverloadedEvent = null;
            var deltaWeight = CalculateDeltaWeight(context);
            if (deltaWeight == lastKnownDeltaWeight)
            {
                return;
            }
            lastKnownDeltaWeight = deltaWeight;
            SecurityScaleEvent @event;
            if (deltaWeight > 0)
            {
                @event = new SecurityScaleUnexpectedAddEvent(Math.Abs(deltaWeight));
            }
            else
            {
                @event = new SecurityScaleUnexpectedRemoveEvent(Math.Abs(deltaWeight));
            }
            context.UpdateEventHistory(@event);
        }

        private void OnGeneralError(SecurityScaleContext context, UnexpectedWeightChangeClearedResult result)
        {
            if (result.OverloadStatus != OperationResult.ScalesOverloadStatus.Weighing)
            {
                throw new SecurityScaleDeviceError(result.Errors);
            }
            if (lastWeightOverloadedEvent == null)
            {
                lastWeightOverloadedEvent = new SecurityScaleWeightOverloadedEvent();
                context.UpdateEventHistory(lastWeightOverloadedEvent);
            }
        }

        /// <summary>
        /// Signed, unlike the absolute deltas in the other states: positive when the real weight
        /// exceeds the bag reading, so 1200 against 1000 gives 200.
        /// </summary>
        private int CalculateDeltaWeight(SecurityScaleContext context)
        {
            var readWeightResult = context.WeighingController.GetCurrentBagScaleWeight(context.Transaction.Basket);
            return context.ScaleRealWeight - readWeightResult.Weight;
        }
        
        private PerformanceIndicatorNotifier CreateUnexpectedIncreasePerformanceIndicatorNotifier(SecurityScaleContext context)
        {
            return new Measures.SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier(context.EventAggregator);
        }
        
        private PerformanceIndicatorNotifier CreateUnexpectedDecreasePerformanceIndicatorNotifier(SecurityScaleContext context)
        {
            return new Measures.SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier(context.EventAggregator);
        }
        
    }
}
