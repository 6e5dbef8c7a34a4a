/*
 * Watches the bagging scale after an item is added to the receipt and reconciles the measured
 * weight change with that item. On activation it takes the newest item-adding event from the
 * transaction history and subscribes to context events to catch an abandoned add. Each weight
 * check calls CheckForNewWeight and routes the status to a handler that records events, publishes
 * customer prompts, fires state triggers or confirms the weight. Repeated equal readings are
 * counted per outcome kind, and the latest recorded invalid-weighing event decides how
 * ConfirmWeight accepts the weight. A locked flag lets ConfirmWeight do its acceptance at most
 * once.
 */
using log4net;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.Measures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelfCheckout.SecurityScale.States
{
    internal class CheckItemMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Counts CheckForNewWeight calls, including ones that threw; IsDetectedAsLightItem only
        /// looks at the measured delta once this reaches 2.
        /// </summary>
        private int numberOfExecutedCheckItemCalls;
        /// <summary>
        /// Latest greater/less reading. Its counter grows on each later reading with an equal
        /// delta, and the counter is left as is when a different delta replaces the event.
        /// </summary>
        private SecurityScaleItemWeightGreaterOrLessEvent itemWeightGreaterOrLessEvent;
        private int itemWeightGreaterOrLessEventCounter;
        /// <summary>
        /// Latest item-not-found reading, counted the same way as the greater/less reading.
        /// </summary>
        private SecurityScaleItemNotFoundEvent itemNotFoundEvent;
        private int itemNotFoundEventCounter;
        /// <summary>
        /// Latest weight-not-found reading, counted the same way as the greater/less reading.
        /// </summary>
        private SecurityScaleItemWeightNotFoundEvent itemWeightNotFoundEvent;
        private int itemWeightNotFoundEventCounter;
        /// <summary>
        /// Made in OnActivating and disposed in OnDeactivated.
        /// </summary>
        private IDisposable subscription;
        /// <summary>
        /// Created in OnActivated. The not-found handlers call it without a null check, so
        /// activation must come before any weight check.
        /// </summary>
        private SecurityScaleMismatchedWeightPerformanceIndicatorNotifier performanceNotifier;
        /// <summary>
        /// Guards weightConfirmedByAttendant, both in the property and in the check-and-set inside
        /// ConfirmWeight.
        /// </summary>
        private readonly object syncObject = new object();
        /// <summary>
        /// Newest item-adding event, chosen in OnActivated. It supplies the add request, expected
        /// weight and article to every handler.
        /// </summary>
        private SecurityScaleReceiptItemAddingEvent itemAddingEvent;
        private readonly ILog logger = LogManager.GetLogger(typeof(CheckItemMonitoringState));
        private bool weightConfirmedByAttendant;

        /// <summary>
        /// Shows the customer the add event that this state is reconciling.
        /// </summary>
        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(context.EventAggregator, itemAddingEvent);
        }

        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
            NewWeightResult result;

            // InProgress is cleared and the call is counted in finally, so a throwing device call
            // still counts toward the light-item check.
            try
            {
                InProgress = true;
                result = context.WeighingController.CheckForNewWeight(context.Transaction.Basket, itemAddingEvent.AddRequest, itemAddingEvent.Weight);
            }
            finally
            {
                numberOfExecutedCheckItemCalls++;
                InProgress = false;
            }

            // Each status maps to one handler. ItemRemoved and Interrupted end the check with no
            // action, and an unlisted status throws with the device errors.
            switch (result.Status)
            {
                case OperationResult.OperationStatusType.SecurityScaleNotEmpty:
                    OnScalesNotEmpty(context);
                    break;

                case OperationResult.OperationStatusType.ItemSuccess:
                    OnItemSuccess(context, result.DeltaWeight);
                    break;

                case OperationResult.OperationStatusType.TIMEOUT:
                    OnTimeout(context);
                    break;

                case OperationResult.OperationStatusType.ItemWeightGreaterLess:
                case OperationResult.OperationStatusType.ItemWeightGreaterMore:
                    OnItemWeightGreaterOrLess(context, result);
                    break;

                case OperationResult.OperationStatusType.ItemWeightNotFound:
                    OnItemWeightNotFound(context, result);
                    break;

                case OperationResult.OperationStatusType.ItemNotFound:
                    OnItemNotFound(context, result);
                    break;

                case OperationResult.OperationStatusType.GeneralError:
                    OnGeneralError(context, result);
                    break;

                // A hardware error hands over to assistance, carrying the article that was being
                // added.
                case OperationResult.OperationStatusType.HardwareError:
                    context.Fire(SecurityScaleStateTrigger.AssistanceRequired, new SecurityScaleErrorNoLightItemEvent(itemAddingEvent.Article));
                    break;

                case OperationResult.OperationStatusType.ItemRemoved:
                case OperationResult.OperationStatusType.Interrupted:
                    break;

                default:
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        /// <summary>
        /// Accepts the current weight for the pending item at most once: the flag is tested and set
        /// under one lock, so a concurrent or repeated call returns at once. Monitor locks are
        /// reentrant on one thread, so the property's own lock does not block here. Deactivated is
        /// set around the work and the pending device call is interrupted before the weight is
        /// accepted.
        /// </summary>
        public override void ConfirmWeight(SecurityScaleContext context)
        {
            lock (syncObject)
            {
                if (WeightConfirmedByAttendant)
                {
                    return;
                }

                WeightConfirmedByAttendant = true;
            }

            Deactivated = true;

            InterruptPendingOperation(context);

            // Priority is greater/less first, then item-not-found, then weight-not-found. Null
            // means no invalid reading was recorded, and the weight is then measured afresh.
            SecurityScaleInvalidWeighingEvent eventForWeightConfirmation = SelectEventForWeightConfirmation();

            if (eventForWeightConfirmation != null)
            {
                ConfirmOnInvalidWeight(context, eventForWeightConfirmation);
            }
            else
            {
                ConfirmOnTimeout(context);
            }

            Deactivated = false;
        }

        /// <summary>
        /// Each event the context emits is visited. Only SecurityScaleAbandonReceiptAddItemEvent
        /// sets the verifier flag, which interrupts the pending check and marks the add as
        /// abandoned.
        /// </summary>
        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            subscription = ObservableExtensions.Subscribe(context, data =>
            {
                var verifier = new ReceiptAddItemAbandonedVerifier();
                data.Accept(verifier);
                if (verifier.IsAddItemAbandoned)
                {
                    AbandonPendingCheckItem(context);
                }
            });
        }

        /// <summary>
        /// Picks the add event before any handler reads itemAddingEvent, and creates the notifier
        /// that times repeated mismatches.
        /// </summary>
        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            AssureReceiptAddItemEventSelected(context);
            performanceNotifier = new SecurityScaleMismatchedWeightPerformanceIndicatorNotifier(context.EventAggregator);
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        /// <summary>
        /// Ends a mismatch measure only if one was started, then drops the abandon subscription.
        /// </summary>
        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            if (performanceNotifier != null && performanceNotifier.IsMeasureStarted())
            {
                performanceNotifier.EndMeasure();
            }

            subscription.Dispose();
        }

        /// <summary>
        /// GetEventHistory yields the tail that starts at the newest add event, so Last with the
        /// type test returns that event. With no add event in the history, Last throws
        /// InvalidOperationException.
        /// </summary>
        private void AssureReceiptAddItemEventSelected(SecurityScaleContext context)
        {
            var lastSecurityScaleReceiptAddItemEvent =
                GetEventHistory(context).Select((eh, idx) => new {idx, eh}).Last(a => a.eh is SecurityScaleReceiptItemAddingEvent);

            itemAddingEvent = (SecurityScaleReceiptItemAddingEvent) lastSecurityScaleReceiptAddItemEvent.eh;
        }

        /// <summary>
        /// Walks the history backwards, taking events up to and including the newest
        /// SecurityScaleReceiptItemAddingEvent, then restores chronological order. Example: [A1, X,
        /// A2, Y, Z] reversed is [Z, Y, A2, X, A1]; TakeWhile keeps Z, Y, A2 and stops at X, giving
        /// [A2, Y, Z]. The flag is a captured local that is set during enumeration, so the returned
        /// sequence is only right the first time it is enumerated.
        /// </summary>
        private IEnumerable<SecurityScaleEvent> GetEventHistory(SecurityScaleContext context)
        {
            int idxSecurityScaleReceiptAddItemEvent = 0;
            return
                context.Transaction.GetHistory().Reverse().TakeWhile((eh, idx) =>
                {
                    if (idxSecurityScaleReceiptAddItemEvent == 0 && eh is SecurityScaleReceiptItemAddingEvent)
                    {
                        idxSecurityScaleReceiptAddItemEvent = 1;
                        return true;
                    }
                    return idxSecurityScaleReceiptAddItemEvent == 0;
                }).Reverse();
        }

        /// <summary>
        /// Non-weighed articles are accepted outright. Light items, judged by expected weight or by
        /// a small measured change, go to the unmanned acceptor with the absolute delta and are
        /// confirmed if it agrees; a refused light item gets no prompt here. For other items, a
        /// reconcile-begin prompt with the weight-not-found message is published whenever the
        /// absolute delta is above zero.
        /// </summary>
        private void OnTimeout(SecurityScaleContext context)
        {
            if (WeighingHelpers.IsNonWeighedItem(itemAddingEvent.Article))
            {
                ConfirmWeight(context);
                context.SignalWeightReconciled();
                return;
            }

            if (IsWeighingLightItem(context) || IsDetectedAsLightItem(context))
            {
                context.UpdateWeightStatistics();
                int deltaWeightAbsolute = CalculateDeltaWeight(context);
                if (
                    context.UnknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(
                        new UnknownWeighingContext(deltaWeightAbsolute, context.WeightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest),
                            itemAddingEvent.AddRequest, context.WeighingController.Settings)))

                {
                    ConfirmWeight(context);
                }
            }
            else
            {
                context.UpdateWeightStatistics();
                if (CalculateDeltaWeight(context) > 0)
                {
                    EventsHelper.PublishCustomerEvent(context.EventAggregator, new WeightReconcileBeginEventBuilder().WithArticleSource(itemAddingEvent).WithAuditoryInformation(AuditoryInformationType.BarcodeScanMethodNotDetectedItemOnScaleWarning)
                            .WithMessage("SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound").Build());
                }
            }
        }

        /// <summary>
        /// True when the add request carries a positive expected weight below InitialThreshold.
        /// With a threshold of 30, a weight of 20 gives true, while 0 or 30 gives false.
        /// </summary>
        private bool IsWeighingLightItem(SecurityScaleContext context)
        {
            return itemAddingEvent.AddRequest.Weight > 0 && itemAddingEvent.AddRequest.Weight < context.WeighingController.Settings.InitialThreshold;
        }

        /// <summary>
        /// From the second CheckForNewWeight call on, the item counts as light when the absolute
        /// delta lies strictly between 0 and InitialThreshold. The counter already includes the
        /// current call.
        /// </summary>
        private bool IsDetectedAsLightItem(SecurityScaleContext context)
        {
            if (numberOfExecutedCheckItemCalls >= 2)
            {
                context.UpdateWeightStatistics();
                int deltaWeightAbsolute = CalculateDeltaWeight(context);

                if (deltaWeightAbsolute > 0 && deltaWeightAbsolute < context.WeighingController.Settings.InitialThreshold)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Records the add as completed with the measured delta, then signals that the weight is
        /// reconciled.
        /// </summary>
        private void OnItemSuccess(SecurityScaleContext context, int deltaWeight)
        {
            context.UpdateEventHistory(new SecurityScaleReceiptItemAddedEvent(itemAddingEvent.AddRequest, deltaWeight));
            context.SignalWeightReconciled();
        }

        /// <summary>
        /// A non-weighed article is accepted even when the scale is loaded. Otherwise configuration
        /// chooses between calling the attendant (NotEmpty) and aborting, and both carry a
        /// SecurityScaleNotEmptyEvent.
        /// </summary>
        private void OnScalesNotEmpty(SecurityScaleContext context)
        {
            if (WeighingHelpers.IsNonWeighedItem(itemAddingEvent.Article))
            {
                ConfirmWeight(context);
                context.SignalWeightReconciled();
                return;
            }

            context.Fire(SecurityScaleConfiguration.Instance.Behaviors.CheckItem.CallAttendantOnSecurityScaleNotEmptyEvent
                ? SecurityScaleStateTrigger.NotEmpty
                : SecurityScaleStateTrigger.Abort, new SecurityScaleNotEmptyEvent());
        }

        /// <summary>
        /// A reading whose delta equals the stored event only bumps the counter, while a different
        /// delta records a new event in history. Example: deltas 50, 50, 50 create the event and
        /// then make the counter 1 and 2, so the reconcile prompt is published on the second
        /// reading only. A delta within tolerance is confirmed at once.
        /// </summary>
        private void OnItemWeightGreaterOrLess(SecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            SecurityScaleItem securityScaleItem = context.WeightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest);

            if (itemWeightGreaterOrLessEvent != null && WeighingHelpers.AreWeighingsEqual(itemWeightGreaterOrLessEvent.DeltaWeight, result.DeltaWeight))
            {
                itemWeightGreaterOrLessEventCounter++;
            }
            else
            {
                itemWeightGreaterOrLessEvent = new SecurityScaleItemWeightGreaterOrLessEvent(result.DeltaWeight, result.Weight, itemAddingEvent.AddRequest);
                context.UpdateEventHistory(itemWeightGreaterOrLessEvent);
            }

            if (ToleranceVerifier.CanAcceptUnknownWeighing(itemWeightGreaterOrLessEvent.DeltaWeight, itemWeightGreaterOrLessEvent.AddRequest.Weight, securityScaleItem, itemWeightGreaterOrLessEvent.AddRequest, context.WeighingController.Settings.GlobalTolerance))
            {
                // WeightTolerancePermille / 10.0 turns permille into percent for the log, so 50
                // becomes 5.
                logger.DebugFormat("ItemWeightDeviationAccepted: weight expected = {0}, weight collected = {1}, tolerance = {2}%", itemAddingEvent.Weight, result.DeltaWeight, itemAddingEvent.Article.WeightTolerancePermille / 10.0);
                ConfirmWeight(context);
            }
            else
            {  
                if (itemWeightGreaterOrLessEventCounter == 1)
                {
                    EventsHelper.PublishCustomerEvent(context.EventAggregator, new WeightReconcileBeginEventBuilder().WithSourceDependentDefaultBehavior(itemWeightGreaterOrLessEvent).WithArticleSource(itemAddingEvent).Build());
                }
            }
        }

        /// <summary>
        /// Counts readings the same way as the greater/less case, but the unmanned acceptor decides
        /// acceptance. When it refuses, the prompt goes out as the counter reaches 1, and the
        /// mismatch measure starts once the counter exceeds 2, which is the fourth equal reading.
        /// </summary>
        private void OnItemWeightNotFound(SecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            if (itemWeightNotFoundEvent != null &&
                WeighingHelpers.AreWeighingsEqual(itemWeightNotFoundEvent.DeltaWeight, result.DeltaWeight))
            {
                itemWeightNotFoundEventCounter++;
            }
            else
            {
                itemWeightNotFoundEvent = new SecurityScaleItemWeightNotFoundEvent(result.DeltaWeight, result.Weight,
                    itemAddingEvent.AddRequest);
                context.UpdateEventHistory(itemWeightNotFoundEvent);
            }

            bool canAcceptUnknownWeighing = context.UnknownWeighingUnmannedAcceptor
                .CanAcceptUnknownWeighing(new UnknownWeighingContext(itemWeightNotFoundEvent.DeltaWeight,
                    context.WeightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest),
                    itemWeightNotFoundEvent.AddRequest, context.WeighingController.Settings));
            if (canAcceptUnknownWeighing)
            {
                ConfirmWeight(context);
            }
            else
            {
                if (itemWeightNotFoundEventCounter == 1)
                {
                    EventsHelper.PublishCustomerEvent(context.EventAggregator, new WeightReconcileBeginEventBuilder().WithSourceDependentDefaultBehavior(itemWeightNotFoundEvent).WithArticleSource(itemAddingEvent).Build());
                }
            }

            if (!canAcceptUnknownWeighing && itemWeightNotFoundEventCounter > 2 &&
                !performanceNotifier.IsMeasureStarted())
            {
                performanceNotifier.StartMeasure();
            }
        }

        /// <summary>
        /// Unlike the other mismatch handlers, acceptance here also needs at least one repeat of
        /// the same delta, so a first acceptable reading does nothing. A refused reading prompts at
        /// counter 1 and starts the mismatch measure from the first repeat on.
        /// </summary>
        private void OnItemNotFound(SecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            if (itemNotFoundEvent != null && WeighingHelpers.AreWeighingsEqual(itemNotFoundEvent.DeltaWeight, result.DeltaWeight))
            {
                itemNotFoundEventCounter++;
            }
            else
            {
                itemNotFoundEvent = new SecurityScaleItemNotFoundEvent(result.DeltaWeight, itemAddingEvent.AddRequest);
                context.UpdateEventHistory(itemNotFoundEvent);
            }

            bool canAcceptUnknownWeighing = context.UnknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(
                new UnknownWeighingContext(itemNotFoundEvent.DeltaWeight,
                    context.WeightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest),
                    itemNotFoundEvent.AddRequest, context.WeighingController.Settings));

            if (canAcceptUnknownWeighing && itemNotFoundEventCounter >= 1)
            {
                ConfirmWeight(context);
            }
            else if (!canAcceptUnknownWeighing && itemNotFoundEventCounter == 1)
            {
                    EventsHelper.PublishCustomerEvent(context.EventAggregator, new WeightReconcileBeginEventBuilder().WithSourceDependentDefaultBehavior(itemNotFoundEvent).WithArticleSource(itemAddingEvent).Build());
            }
            
            if (!canAcceptUnknownWeighing && itemNotFoundEventCounter >= 1 && !performanceNotifier.IsMeasureStarted())
            {
                performanceNotifier.StartMeasure();
            }
        }

        /// <summary>
        /// Only an overloaded basket is handled, by firing UnexpectedWeightIncrease; any other
        /// general error throws with the device errors.
        /// </summary>
        private void OnGeneralError(SecurityScaleContext context, NewWeightResult result)
        {
            if (result.OverloadStatus != OperationResult.ScalesOverloadStatus.OverloadedBasket)
            {
                throw new SecurityScaleDeviceError(result.Errors);
            }

            context.Fire(SecurityScaleStateTrigger.UnexpectedWeightIncrease, new SecurityScaleWeightOverloadedEvent());
        }

        /// <summary>
        /// Absolute gap between the context's real weight and a fresh bag scale reading. Real
        /// weights of 1250 and 750 against a reading of 1000 both give 250, so the direction is
        /// lost.
        /// </summary>
        private int CalculateDeltaWeight(SecurityScaleContext context)
        {
            var result = context.WeighingController.GetCurrentBagScaleWeight(context.Transaction.Basket);
            return Math.Abs(context.ScaleRealWeight - result.Weight);
        }

        /// <summary>
        /// Interrupts the device call first, then flags the add as abandoned on the context.
        /// </summary>
        private void AbandonPendingCheckItem(SecurityScaleContext context)
        {
            InterruptPendingOperation(context);
            context.AbandonedAddItem = true;
        }

        private SecurityScaleInvalidWeighingEvent SelectEventForWeightConfirmation()
        {
            if (itemWeightGreaterOrLessEvent != null)
            {
                return itemWeightGreaterOrLessEvent;
            }

            if (itemNotFoundEvent != null)
            {
                return itemNotFoundEvent;
            }

            return itemWeightNotFoundEvent;
        }

        /// <summary>
        /// Measures the delta now, reports it as accepted, records the acceptance, confirms the
        /// scale weight and completes the add whatever ConfirmScalesWeight returns. NewWeightResult
        /// only carries the delta here.
        /// </summary>
        private void ConfirmOnTimeout(SecurityScaleContext context)
        {
            context.UpdateWeightStatistics();
            var forItem = new NewWeightResult {DeltaWeight = CalculateDeltaWeight(context)};
            context.WeightManagementService.SignalWeightAccepted(itemAddingEvent.AddRequest, forItem.DeltaWeight);
            context.UpdateEventHistory(new SecurityScaleItemWeightAcceptedEvent(itemAddingEvent.AddRequest, forItem.DeltaWeight));
            context.WeighingController.ConfirmScalesWeight();
            OnItemSuccess(context, forItem.DeltaWeight);
        }

        /// <summary>
        /// Accepts the delta stored in the invalid-weighing event rather than a new reading. It
        /// disposes the task signaler if there is one and completes the add only when the scale
        /// confirmation reports SUCCESS.
        /// </summary>
        private void ConfirmOnInvalidWeight(SecurityScaleContext context, SecurityScaleInvalidWeighingEvent @event)
        {
            context.WeightManagementService.SignalWeightAccepted(@event.AddRequest, @event.DeltaWeight);
            context.UpdateEventHistory(new SecurityScaleItemWeightAcceptedEvent(@event.AddRequest, @event.DeltaWeight));
            context.ScoStateTaskCompletionSignaler?.Dispose();

            if (context.WeighingController.ConfirmScalesWeight().OperationState == OperationResult.OperationStateType.SUCCESS)
            {
                OnItemSuccess(context, @event.DeltaWeight);
            }
        }

        /// <summary>
        /// Each access takes syncObject, and setting the value also logs it.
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

        /// <summary>
        /// Visitor that flags only the abandon-add event type; every other event type goes to the
        /// base visitor.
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
