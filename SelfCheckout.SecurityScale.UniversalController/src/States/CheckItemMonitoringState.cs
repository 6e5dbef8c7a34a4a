/*
 * A scale state that checks whether the weight change on the scale matches the item being added to
 * the receipt. On activation it takes the pending add-item event from the context, starts two
 * idle-time guards and listens for an abandon-add-item event. Each weight check turns the gap
 * between the last scale reading and the basket weight into a status. That status is sent to a
 * success, mismatch, not-found or error handler, and these write events into the context history.
 * An attendant's ConfirmWeight forces later checks to succeed and records acceptance of the last
 * invalid-weighing event.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using CashRegister.Base.Interfaces;
using Core.Types;
using log4net;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using SelfCheckout.CashRegister;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.Tools;
using Caliburn.Micro;
using SelfCheckout.SecurityScale.Interfaces.Interactions;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal class CheckItemMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Guards weightConfirmedByAttendant and the one-time check-and-set in ConfirmWeight.
        /// </summary>
        private readonly object syncObject = new object();
        private readonly ILog logger = LogManager.GetLogger(typeof(CheckItemMonitoringState));
        private readonly CustomerEventPublisher customerEventPublisher;
        private readonly PerformanceMeasureRunner performanceMeasureRunner;
        /// <summary>
        /// Set on activation by AssureReceiptAddItemEventSelected. Every check and handler reads
        /// its AddRequest, so weight checks depend on activation having run.
        /// </summary>
        private SecurityScaleReceiptItemAddingEvent itemAddingEvent;
        /// <summary>
        /// The last mismatch and not-found events written to history. They are kept so a repeat
        /// with an equal delta is not written again, and so ConfirmWeight has an event to accept.
        /// </summary>
        private SecurityScaleItemWeightGreaterOrLessEvent itemWeightGreaterOrLessEvent;
        private SecurityScaleItemWeightNotFoundEvent itemWeightNotFoundEvent;
        private IDisposable subscription;
        private IdleTimeBeforeReportingZeroWeightGuard idleTimeBeforeReportingZeroWeightGuard;
        private IdleTimeBeforeReportingMultiQuantityWeightGuard idleTimeBeforeReportingMultiQuantityWeightGuard;
        /// <summary>
        /// Only ConfirmWeight sets this, and only to true. While it is true, every
        /// CheckForNewWeight that gets past the scale-error check returns Success.
        /// </summary>
        private bool weightConfirmedByAttendant = false;

        private readonly IWeightManagementService weightManagementService;
        private readonly ScaleMonitor scaleMonitor;

        /// <summary>
        /// IsAcceptableIdleState starts true and turns false for good. Amb races the first scale
        /// reading that IsWeighingForFixedToleranceAcceptable rejects against the starting level
        /// and distance with a one-shot value sampled after IdleTimeBeforeReportingZeroWeight
        /// milliseconds. The first source to produce wins, and either its value or an error clears
        /// the flag.
        /// </summary>
        private class IdleTimeBeforeReportingZeroWeightGuard : IDisposable
        {
            public bool IsAcceptableIdleState { get; private set; }
            private readonly IDisposable subscription;

            public void Dispose()
            {
                subscription?.Dispose();
            }

            public IdleTimeBeforeReportingZeroWeightGuard(
                [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration, [NotNull] ScaleMonitor scaleMonitor, int levelZeroWeight)
            {
                IsAcceptableIdleState = true;

                subscription = scaleMonitor
                    .Where(wc => !levelZeroWeight.IsWeighingForFixedToleranceAcceptable(wc.LastKnownWeight, configuration.WeighingEqualityAcceptableDistance))
                    .Select(a=> true)
                    .Amb(Observable.Return(true).Sample(TimeSpan.FromMilliseconds(configuration.CheckItem.IdleTimeBeforeReportingZeroWeight)))
                    //ignoring any exception and just ending the monitoring-idle-time window
                    .Subscribe(tr => { IsAcceptableIdleState = false; }, e => IsAcceptableIdleState = false);
            }
        }

        /// <summary>
        /// Like the zero-weight guard, except that each rejected reading moves the level to that
        /// reading and restarts the clock. When the clock runs out, the flag turns false and weight
        /// tracking stops.
        /// </summary>
        private class IdleTimeBeforeReportingMultiQuantityWeightGuard : IDisposable
        {
            public bool IsAcceptableIdleState { get; private set; }

            /// <summary>
            /// Written from the scale callback and read when the clock is reset, so access goes
            /// through a thread-safe accessor.
            /// </summary>
            private readonly ThreadSafeValueAccessor<int> levelZeroWeight;
            private IDisposable subscription;
            private readonly IDisposable weightChangeSubscription;
            private readonly UniversalWeighingControllerBehaviorsConfiguration configuration;
            private readonly int initialLevelZeroWeight;

            public void Dispose()
            {
                subscription?.Dispose();
                weightChangeSubscription?.Dispose();
            }

            public IdleTimeBeforeReportingMultiQuantityWeightGuard(
                [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration, 
                [NotNull] ScaleMonitor scaleMonitor, 
                int initialLevelZeroWeight)
            {
                this.configuration = configuration;
                this.initialLevelZeroWeight = initialLevelZeroWeight;

                levelZeroWeight = new ThreadSafeValueAccessor<int>(initialLevelZeroWeight);
                IsAcceptableIdleState = true;

                weightChangeSubscription = scaleMonitor
                    .Where(wc => !levelZeroWeight.Value.IsWeighingForFixedToleranceAcceptable(wc.LastKnownWeight, configuration.WeighingEqualityAcceptableDistance))
                    .Subscribe(wc =>
                    {
                        levelZeroWeight.Value = wc.LastKnownWeight;
                        ResetAcceptableIdleTimeClock();
                    });

                // The first clock starts here, so a scale that never moves still closes the window
                // after the zero-weight time.
                ResetAcceptableIdleTimeClock();
            }

            private void ResetAcceptableIdleTimeClock()
            {
                // Disposing the previous clock first means only the latest reset can close the
                // window.
                subscription?.Dispose();

                subscription = Observable.Return(true)
                    .Sample(TimeSpan.FromMilliseconds(CalculateAcceptableIdleTime()))
                    .Subscribe(tr =>
                    {
                        IsAcceptableIdleState = false;
                        weightChangeSubscription?.Dispose();
                    },
                        e =>
                        {
                            IsAcceptableIdleState = false;
                            weightChangeSubscription?.Dispose();
                        });

            }

            private int CalculateAcceptableIdleTime()
            {
                // Suppose the basket weighs 1000 at activation. The zero-weight time applies until
                // a reading moves the level, say to 1400, and from then on each reset uses the
                // multi-quantity time. A later move back to exactly 1000 would select the
                // zero-weight time again.
                if (initialLevelZeroWeight != levelZeroWeight.Value)
                {
                    return configuration.CheckItem.IdleTimeBeforeReportingMultiQuantityWeight;
                }

                return configuration.CheckItem.IdleTimeBeforeReportingZeroWeight;
            }
        }

        /// <summary>
        /// Reads and writes go through syncObject, and the setter logs each assignment at debug
        /// level.
        /// </summary>
        private bool WeightConfirmedByAttendant
        {
            get
            {
                lock (syncObject)
                {
                    return weightConfirmedByAttendant;
                }
            }
            set
            {
                lock (syncObject)
                {
                    weightConfirmedByAttendant = value;
                    logger.DebugFormat("WeightConfirmedByAttendant = {0}", weightConfirmedByAttendant);
                }
            }
        }

        public CheckItemMonitoringState(
            [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration, 
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService,
            [NotNull] IWeightManagementService weightManagementService,
            [NotNull] ScaleMonitor scaleMonitor
            )   
            : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
        {
            this.weightManagementService = weightManagementService;
            this.scaleMonitor = scaleMonitor;
            this.customerEventPublisher = new CustomerEventPublisher(configuration.CheckItem, eventAggregator);
            
            this.performanceMeasureRunner = new PerformanceMeasureRunner(eventAggregator);
        }

        /// <summary>
        /// Publishes nothing itself; customerEventPublisher is activated and deactivated together
        /// with this state.
        /// </summary>
        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// InProgress covers only the computation, and the finally clears it even if
        /// CheckForNewWeight throws. The handlers run after it is cleared.
        /// </summary>
        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            NewWeightResult weightResult;
            try
            {
                InProgress = true;
                weightResult = CheckForNewWeight(context, itemAddingEvent.AddRequest);
            }
            finally
            {
                InProgress = false;
            }

            // Statuses with no case here, such as Unknown from a non-weighing item inside its idle
            // window, produce no event and no history entry.
            switch (weightResult.Status)
            {
                case OperationResult.OperationStatusType.GeneralError:
                    OnGeneralError(context, weightResult);
                    break;
                case OperationResult.OperationStatusType.ItemNotFound:
                    OnItemWeightNotFound(context, weightResult);
                    break;
                case OperationResult.OperationStatusType.ItemWeightGreater:
                case OperationResult.OperationStatusType.ItemWeightLess:
                    OnItemWeightGreaterOrLess(context, weightResult);
                    break;
                case OperationResult.OperationStatusType.Success:
                    OnItemSuccess(context, weightResult.DeltaWeight);
                    break;
            }
        }

        /// <summary>
        /// The check-and-set under syncObject lets only the first confirmation through. The
        /// property takes the same lock again, which C# monitors allow. Deactivated stays set while
        /// the confirmation is written.
        /// </summary>
        public override void ConfirmWeight(ISecurityScaleContext context)
        {
            lock (syncObject)
            {
                if (WeightConfirmedByAttendant)
                    return;
                WeightConfirmedByAttendant = true;
            }

            Deactivated = true;

            var selectedEventForWeightConfirmation = SelectEventForWeightConfirmation();

            // If no mismatch or not-found event was recorded, nothing is written, but the flag
            // still forces Success on later checks.
            if (selectedEventForWeightConfirmation != null)
            {
                ConfirmOnInvalidWeight(context, selectedEventForWeightConfirmation);
            }

            Deactivated = false;
        }

        /// <summary>
        /// Each event on the context is passed through the visitor, and a
        /// SecurityScaleAbandonReceiptAddItemEvent marks the add as abandoned on the context. The
        /// subscription is disposed in OnDeactivated.
        /// </summary>
        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            customerEventPublisher.Activate(context);

            subscription = context.Subscribe((SecurityScaleEvent data) =>
            {
                var addItemAbandonedVerifier = new ReceiptAddItemAbandonedVerifier();
                data.Accept(addItemAbandonedVerifier);
                if (addItemAbandonedVerifier.IsAddItemAbandoned)
                {
                    AbandonPendingCheckItem(context);
                }
            });
        }

        /// <summary>
        /// Both guards take the basket weight at this moment as their starting level, so their
        /// windows are measured from activation.
        /// </summary>
        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            AssureReceiptAddItemEventSelected(context);
            performanceMeasureRunner.Activate(context);
            idleTimeBeforeReportingZeroWeightGuard = new IdleTimeBeforeReportingZeroWeightGuard(
                Configuration,
                scaleMonitor,
                context.Transaction.Basket.Weight);
            idleTimeBeforeReportingMultiQuantityWeightGuard = new IdleTimeBeforeReportingMultiQuantityWeightGuard(
                Configuration,
                scaleMonitor,
                context.Transaction.Basket.Weight);
        }

        /// <summary>
        /// The guards are disposed here, before OnDeactivated stops the performance runner, the
        /// visitor subscription and the publisher.
        /// </summary>
        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            idleTimeBeforeReportingZeroWeightGuard?.Dispose();
            idleTimeBeforeReportingMultiQuantityWeightGuard?.Dispose();
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            performanceMeasureRunner.Deactivate(context);
            subscription.Dispose();
            customerEventPublisher.Deactivate(context);
        }

        private void AssureReceiptAddItemEventSelected(ISecurityScaleContext context)
        {
            itemAddingEvent = Helper.FindAddItemEvent(context);
        }

        /// <summary>
        /// A scale error returns early as GeneralError. Otherwise deltaWeight is the absolute gap
        /// between the last reading and the basket; a reading of 1200 against a basket of 1450
        /// gives 250.
        /// </summary>
        private NewWeightResult CheckForNewWeight(ISecurityScaleContext context, SignalItemAddRequest addRequest)
        {
            if (LastScaleStateChangedEvent.Value.Error != ScaleErrorCode.None)
                return CreateErrorResult(LastScaleStateChangedEvent.Value.Error);

            var deltaWeight = Math.Abs(LastScaleStateChangedEvent.Value.LastKnownWeight - context.Transaction.Basket.Weight);
            NewWeightResult result;

            var weight = 0;
            OperationResult.OperationStatusType bubbleScaleItemResult;

            int expectedWeight;
            // For weighing items, a delta accepted against the expected weight is Success, a
            // larger one is ItemWeightGreater and a smaller one is ItemWeightLess. For example,
            // expected 500 with a rejected delta of 620 gives Greater. Embedded-weight items use
            // their own equality distance.
            if (addRequest.IsWeighingItem(out expectedWeight))
            {
                int equalityAcceptableDistance;
                int embeddedWeight;
                equalityAcceptableDistance = addRequest.IsWeighingItemWithEmbeddedWeight(out embeddedWeight) ? 
                    Configuration.CheckItem.EmbeddedWeightItemWeighingEqualityAcceptableDistance :
                    Configuration.WeighingEqualityAcceptableDistance;

                if (expectedWeight.IsWeighingForFixedToleranceAcceptable(deltaWeight, equalityAcceptableDistance))
                {
                    bubbleScaleItemResult = OperationResult.OperationStatusType.Success;
                }
                else if
                (deltaWeight > expectedWeight)
                {
                    bubbleScaleItemResult = OperationResult.OperationStatusType.ItemWeightGreater;
                }
                else
                {
                    bubbleScaleItemResult = OperationResult.OperationStatusType.ItemWeightLess;
                }
                // The result reports the expected weight, whatever the status.
                weight = expectedWeight;
            }
            else if (IsNonWeighingItemInAcceptableIdleState(addRequest))
            {
                bubbleScaleItemResult = OperationResult.OperationStatusType.Unknown;
            }
            else
            {
                // The delta is checked against zero twice: once with the general equality
                // distance, and once with MaxLightItemWeight as the distance for light items.
                var weightAccepted = 0.IsWeighingForFixedToleranceAcceptable(deltaWeight, Configuration.WeighingEqualityAcceptableDistance);
                var weightAcceptedLight = 0.IsWeighingForFixedToleranceAcceptable(deltaWeight, Configuration.MaxLightItemWeight);
                // A non-weighed item succeeds only if the delta passes the zero check. A light
                // item succeeds within the light distance. A non-light item whose delta passes the
                // zero check is ItemNotFound.
                if (addRequest.IsNonWeighedItem)
                {
                    bubbleScaleItemResult = weightAccepted
                        ? OperationResult.OperationStatusType.Success
                        : OperationResult.OperationStatusType.ItemNotFound;
                }
                else if (addRequest.IsLightItem)
                {
                    bubbleScaleItemResult = weightAcceptedLight
                        ? OperationResult.OperationStatusType.Success
                        : OperationResult.OperationStatusType.ItemNotFound;
                }
                else if (!addRequest.IsLightItem && weightAccepted)
                {
                    bubbleScaleItemResult = OperationResult.OperationStatusType.ItemNotFound;
                }
                else
                {
                    // In the remaining cases the learned weights decide. On rejection, the
                    // reported weight is the most frequent learned weight times the requested
                    // quantity, converted through Decimal3 and its storage form.
                    var invalidWeightResult = this.weightManagementService.IsWeightAcceptable(addRequest, deltaWeight);
                    if (invalidWeightResult.IsAcceptable)
                    {
                        bubbleScaleItemResult = OperationResult.OperationStatusType.Success;
                    }
                    else
                    {
                        bubbleScaleItemResult = OperationResult.OperationStatusType.ItemNotFound;
                        weight = (int)((Decimal3)((decimal)Decimal3.FromDBStorageType(invalidWeightResult.MostFrequentWeight) *
                                addRequest.Quantity)).ToDBStorageType();
                    }
                }
            }

            // An attendant confirmation overrides every status computed above, including Unknown
            // and the mismatch cases, but it cannot override the scale-error return.
            if (WeightConfirmedByAttendant)
            {
                bubbleScaleItemResult = OperationResult.OperationStatusType.Success;
            }

            result = new NewWeightResult
            {
                OperationState = OperationResult.OperationStateType.Success,
                Status = bubbleScaleItemResult,
                Weight = weight,
                DeltaWeight = deltaWeight
            };
            return result;
        }

        /// <summary>
        /// The overload status is set only for ScaleOverloaded, and the error is recorded both as
        /// the enum's numeric value and as its name.
        /// </summary>
        private NewWeightResult CreateErrorResult(ScaleErrorCode errorCode)
        {
            return new NewWeightResult
            {
                OperationState = OperationResult.OperationStateType.Failed,
                Status = OperationResult.OperationStatusType.GeneralError,
                OverloadStatus =
                    errorCode == ScaleErrorCode.ScaleOverloaded
                        ? NewWeightResult.ScalesOverloadStatus.OverloadedWeight
                        : NewWeightResult.ScalesOverloadStatus.NoOverload,
                Errors = new List<OperationResult.OperationError>
                        {
                            new OperationResult.OperationError
                            {
                                ErrorCode = (int)errorCode,
                                ErrorText = errorCode.ToString()
                            }
                        }
            };

        }


        /// <summary>
        /// Multi-quantity items use the guard that follows level changes, and all other items use
        /// the zero-weight guard.
        /// </summary>
        private bool IsNonWeighingItemInAcceptableIdleState(SignalItemAddRequest addRequest)
        {
            if (!addRequest.IsMultiQuantityItem())
            {
                return idleTimeBeforeReportingZeroWeightGuard.IsAcceptableIdleState;
            }
            return idleTimeBeforeReportingMultiQuantityWeightGuard.IsAcceptableIdleState;
        }

        /// <summary>
        /// Reports the measured delta, not the expected weight, to the weight service and to the
        /// history, then signals that the weight is reconciled.
        /// </summary>
        private void OnItemSuccess(ISecurityScaleContext context, int deltaWeight)
        {
            weightManagementService.SignalWeightAccepted(itemAddingEvent.AddRequest, deltaWeight);

            context.UpdateEventHistory(new SecurityScaleReceiptItemAddedEvent(itemAddingEvent.AddRequest,
                deltaWeight));
            context.SignalWeightReconciled();
        }

        /// <summary>
        /// A zero delta only updates statistics. A new event is written only when none exists or
        /// its delta differs by AreWeighingsEqual, so repeated checks of the same reading add one
        /// history entry.
        /// </summary>
        private void OnItemWeightGreaterOrLess(ISecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            if (result.DeltaWeight == 0)
                return;

            if (itemWeightGreaterOrLessEvent == null ||
                !itemWeightGreaterOrLessEvent.DeltaWeight.AreWeighingsEqual(result.DeltaWeight))
            {
                itemWeightGreaterOrLessEvent = new SecurityScaleItemWeightGreaterOrLessEvent(result.DeltaWeight,
                    result.Weight, itemAddingEvent.AddRequest);
                context.UpdateEventHistory(itemWeightGreaterOrLessEvent);
            }
        }

        /// <summary>
        /// Same rules as the mismatch handler: a zero delta only updates statistics, and an equal
        /// delta does not write a second not-found event.
        /// </summary>
        private void OnItemWeightNotFound(ISecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            if (result.DeltaWeight == 0)
                return;

            if (itemWeightNotFoundEvent == null ||
                !itemWeightNotFoundEvent.DeltaWeight.AreWeighingsEqual(result.DeltaWeight))
            {
                itemWeightNotFoundEvent = new SecurityScaleItemWeightNotFoundEvent(result.DeltaWeight, result.Weight,
                    itemAddingEvent.AddRequest);
                context.UpdateEventHistory(itemWeightNotFoundEvent);
            }
        }

        /// <summary>
        /// Only an overload fires a state trigger; any other scale error goes no further than this
        /// method.
        /// </summary>
        private void OnGeneralError(ISecurityScaleContext context, NewWeightResult result)
        {
            if (result.OverloadStatus == NewWeightResult.ScalesOverloadStatus.OverloadedWeight)
            {
                context.Fire(SecurityScaleStateTrigger.UnexpectedWeightIncrease,new SecurityScaleWeightOverloadedEvent());
            }
        }

        private void AbandonPendingCheckItem(ISecurityScaleContext context)
        {
            context.AbandonedAddItem = true;
        }

        /// <summary>
        /// A mismatch event takes priority over a not-found event, and when neither exists the
        /// result is null.
        /// </summary>
        private SecurityScaleInvalidWeighingEvent SelectEventForWeightConfirmation()
        {
            return itemWeightGreaterOrLessEvent ?? (SecurityScaleInvalidWeighingEvent) itemWeightNotFoundEvent;
        }

        /// <summary>
        /// Writes an accepted event with the invalid event's request and delta, then disposes the
        /// context's completion signaler if there is one.
        /// </summary>
        private void ConfirmOnInvalidWeight(ISecurityScaleContext context, SecurityScaleInvalidWeighingEvent @event)
        {
            context.UpdateEventHistory(new SecurityScaleItemWeightAcceptedEvent(@event.AddRequest, @event.DeltaWeight));
            context.ScoStateTaskCompletionSignaler?.Dispose();
        }

        /// <summary>
        /// A null-visitor subclass that reacts only to abandon-add-item events and records that one
        /// was seen.
        /// </summary>
        private class ReceiptAddItemAbandonedVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsAddItemAbandoned { get; private set; }

            public override void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
            {
                IsAddItemAbandoned = true;
            }
        }
    }
}
