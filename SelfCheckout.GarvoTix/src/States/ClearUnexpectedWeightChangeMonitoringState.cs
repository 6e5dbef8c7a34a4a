/*
 * Polls the security scale while an unexpected weight change is outstanding and waits for the
 * device to report that the change has been cleared. On activation it computes the gap between the
 * scale's real weight and the current bag-scale weight, then starts an increase or a decrease
 * performance measure, which ends on deactivation. Each poll marks InProgress around the blocking
 * device call so the base class can interrupt it. Success signals reconciliation. A timeout
 * recomputes the gap and logs a new add or remove event only when the gap changed. An overload is
 * logged once, until the next timeout.
 */
using System;

using Caliburn.Micro;

using Core.Types;

using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Measures;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.GarvoTix.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SelfCheckout.SecurityScale.Interfaces.Measures;

using ReadWeightResult = SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.ReadWeightResult;

namespace SelfCheckout.GarvoTix.States
{
    internal class ClearUnexpectedWeightChangeMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Created on activation and ended on deactivation; it is null until the first activation,
        /// which is why deactivation checks it before ending the measure.
        /// </summary>
        private PerformanceIndicatorNotifier performanceNotifier;
        /// <summary>
        /// The last gap recorded, compared by OnTimeout so that an unchanged gap does not log a
        /// repeated event.
        /// </summary>
        private int lastKnownDeltaWeight;
        /// <summary>
        /// Non-null once an overload event has been logged; each timeout resets it to null so that
        /// a later overload is logged again.
        /// </summary>
        private SecurityScaleWeightOverloadedEvent lastWeightOverloadedEvent;

        public ClearUnexpectedWeightChangeMonitoringState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
        }

        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            UnexpectedWeightChangeClearedResult result;
            try
            {
                // InProgress lets Deactivate interrupt this blocking call, and the finally block
                // clears it even when the device call throws.
                InProgress = true;
                result = CheckForUnexpectedWeightChangeCleared();
            }
            finally
            {
                InProgress = false;
            }

            switch (result.Status)
            {
                case OperationResult.OperationStatusType.FinishedByTimeout:
                    OnTimeout(context);
                    return;
                case OperationResult.OperationStatusType.Success:
                    context.SignalWeightReconciled();
                    return;
                case OperationResult.OperationStatusType.GeneralError:
                    break;
                default:
                    // Statuses not listed above go to OnGeneralError, which throws unless the
                    // scale reports an overload.
                    OnGeneralError(context, result);
                    break;
            }
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            lastKnownDeltaWeight = CalculateDeltaWeight(context);

            // Only a positive gap selects the increase measure, so a gap of exactly zero falls to
            // the decrease one. Example: real weight 1200 and bag weight 900 give 300, which
            // starts the increase measure.
            performanceNotifier = lastKnownDeltaWeight > 0
                ? CreateUnexpectedIncreasePerformanceIndicatorNotifier()
                : CreateUnexpectedDecreasePerformanceIndicatorNotifier();

            performanceNotifier.StartMeasure();
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            if (performanceNotifier != null) performanceNotifier.EndMeasure();
            // The context's remove-task signaler is disposed whether or not this state saw a
            // success; the null-conditional skips it when none is set.
            context.ScoStateRemoveTaskCompletionSignaler?.Dispose();
        }

        /// <summary>
        /// Copies the device result into the interface result type, casting each status enum and
        /// converting the error list.
        /// </summary>
        private UnexpectedWeightChangeClearedResult CheckForUnexpectedWeightChangeCleared()
        {
            var operationResult = SecurityScaleDevice.CheckForUnexpectedWeightChangeCleared();
            return new UnexpectedWeightChangeClearedResult
                       {
                           OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                           Errors = SelfCheckout.GarvoTix.Helpers.Converters.Convert(operationResult.Errors),
                           Status = (OperationResult.OperationStatusType)operationResult.Status,
                           OverloadStatus = (OperationResult.ScalesOverloadStatus)operationResult.OverloadStatus,
                           StayToOverload = operationResult.StayToOverload,
                           Weight = operationResult.Weight,
                           OriginalWeight = operationResult.OriginalWeight
                       };
        }

        private void OnTimeout(ISecurityScaleContext context)
        {
            // Refreshes the context's weight figures so that the ScaleRealWeight read by
            // CalculateDeltaWeight is current.
            context.UpdateWeightStatistics();

            lastWeightOverloadedEvent = null;

            var deltaWeight = CalculateDeltaWeight(context);

            // Example: last gap 300 and new gap 300 returns with nothing logged; a new gap of 450
            // stores 450 and logs an add event of 450, while -200 logs a remove event of 200.
            if (deltaWeight == lastKnownDeltaWeight)
            {
                return;
            }

            lastKnownDeltaWeight = deltaWeight;

            SecurityScaleEvent @event = deltaWeight > 0
                ? (SecurityScaleEvent)new SecurityScaleUnexpectedAddEvent(Math.Abs(deltaWeight))
                : new SecurityScaleUnexpectedRemoveEvent(Math.Abs(deltaWeight));

            context.UpdateEventHistory(@event);
        }

        private void OnGeneralError(ISecurityScaleContext context, UnexpectedWeightChangeClearedResult result)
        {
            // Any failure other than a weight overload surfaces as a device error that carries the
            // converted errors.
            if (result.OverloadStatus != OperationResult.ScalesOverloadStatus.OverloadedWeight)
            {
                throw new SecurityScaleDeviceError(result.Errors);
            }

            // Only the first overload after activation or after the last timeout is added to the
            // history.
            if (lastWeightOverloadedEvent == null)
            {
                lastWeightOverloadedEvent = new SecurityScaleWeightOverloadedEvent();
                context.UpdateEventHistory(lastWeightOverloadedEvent);
            }
        }

        /// <summary>
        /// A positive result means the scale reads more than the bag-scale weight. Each call reads
        /// the device again.
        /// </summary>
        private int CalculateDeltaWeight(ISecurityScaleContext context)
        {
            var currentBagWeight = GetCurrentBagScaleWeight();

            return context.ScaleRealWeight - currentBagWeight.Weight;
        }

        /// <summary>
        /// Copies the device's bag-scale reading into ReadWeightResult; CalculateDeltaWeight uses
        /// only Weight.
        /// </summary>
        private ReadWeightResult GetCurrentBagScaleWeight()
        {
            var operationResult = SecurityScaleDevice.GetCurrentBagScaleWeight();
            return new ReadWeightResult
                         {
                             OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                             Errors = Converters.Convert(operationResult.Errors),
                             OverloadStatus = (OperationResult.ScalesOverloadStatus)operationResult.OverloadStatus,
                             StayToOverload = operationResult.StayToOverload,
                             Weight = operationResult.Weight
                         };
        }

        private PerformanceIndicatorNotifier CreateUnexpectedIncreasePerformanceIndicatorNotifier()
        {
            return new SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier(EventAggregator);
        }

        private PerformanceIndicatorNotifier CreateUnexpectedDecreasePerformanceIndicatorNotifier()
        {
            return new SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier(EventAggregator);
        }
    }
}
