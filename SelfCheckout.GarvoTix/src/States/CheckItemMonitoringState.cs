/*
 * Checks the item currently being added to the receipt against the security scale and settles each
 * outcome of that weighing. On activation it takes the latest item-adding event from the
 * transaction history and subscribes to abandon events. Each OnCheckForWeightChange pass runs the
 * device CheckItem, maps its response and dispatches on the status. Mismatch and not-found
 * outcomes are recorded once per distinct delta weight. They may then be accepted automatically
 * through tolerance checks or the unknown-weighing acceptor; otherwise the customer is prompted
 * when the delta repeats. ConfirmWeight, reached automatically or from outside, accepts one
 * weight, confirms the bag scale offset and signals reconciliation.
 */
namespace SelfCheckout.GarvoTix.States
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using CashRegister;
    using Core.Types;
    using Engine.Interfaces;
    using Entities;
    using log4net;
    using Configurations;
    using Devices.SecurityScale;
    using global::SelfCheckout.Devices.SecurityScales;
    using ISecurityScaleDevice = global::SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
    using Helpers;
    using SecurityScale.Interfaces;
    using SecurityScale.Interfaces.Controllers.Entities;
    using SecurityScale.Interfaces.Entities;
    using SecurityScale.Interfaces.Events;
    using SecurityScale.Interfaces.Helpers;
    using SecurityScale.Interfaces.Interactions;
    using SecurityScale.Interfaces.Measures;

    internal class CheckItemMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// This is the raw device response of the latest CheckItem. ConfirmScalesWeight reads its
        /// status to decide whether the bag scale offset is confirmed.
        /// </summary>
        private CheckItemResult lastResult;

        /// <summary>
        /// Incremented after every CheckItem pass, even one that throws. IsDetectedAsLightItem only
        /// treats an item as light after at least two passes.
        /// </summary>
        private int numberOfExecutedCheckItemCalls;

        /// <summary>
        /// The mismatch event last written to history. A pass replaces it only when its delta
        /// weight is not equal to this one by WeighingHelpers.AreWeighingsEqual.
        /// </summary>
        private SecurityScaleItemWeightGreaterOrLessEvent itemWeightGreaterOrLessEvent;

        /// <summary>
        /// Counts passes that repeated the recorded delta. Nothing here resets it when a different
        /// delta replaces the event, so it totals repeats for the life of this instance.
        /// </summary>
        private int itemWeightGreaterOrLessEventCounter;

        /// <summary>
        /// Uses the same record-and-count scheme for ItemNotFound outcomes. OnItemNotFound also
        /// needs this count to reach 1 before it will accept automatically.
        /// </summary>
        private SecurityScaleItemNotFoundEvent itemNotFoundEvent;

        private int itemNotFoundEventCounter;

        /// <summary>
        /// Uses the same scheme for ItemWeightNotFound outcomes. A count above 2 starts the
        /// performance measure.
        /// </summary>
        private SecurityScaleItemWeightNotFoundEvent itemWeightNotFoundEvent;

        private int itemWeightNotFoundEventCounter;

        /// <summary>
        /// Created in OnActivating and disposed in OnDeactivated.
        /// </summary>
        private IDisposable subscription;

        /// <summary>
        /// A new notifier is made on each activation. Its measure starts on repeated unresolved
        /// not-found outcomes and ends on deactivation.
        /// </summary>
        private SecurityScaleMismatchedWeightPerformanceIndicatorNotifier performanceNotifier;

        /// <summary>
        /// Set in OnActivated from the transaction history. Every handler takes the article and add
        /// request from it, so it must be set before any weight check runs.
        /// </summary>
        private SecurityScaleReceiptItemAddingEvent itemAddingEvent;

        /// <summary>
        /// Read and written only under syncObject through WeightConfirmedByAttendant.
        /// </summary>
        private bool weightConfirmedByAttendant;

        private readonly object syncObject = new object();

        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(CheckItemMonitoringState));

        private readonly IWeightManagementService weightManagementService;

        private readonly IUnknownWeighingUnmannedAcceptor unknownWeighingUnmannedAcceptor;

        public CheckItemMonitoringState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService,
            [NotNull] IWeightManagementService weightManagementService,
            [NotNull] IUnknownWeighingUnmannedAcceptor unknownWeighingUnmannedAcceptor)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
            this.weightManagementService = weightManagementService;
            this.unknownWeighingUnmannedAcceptor = unknownWeighingUnmannedAcceptor;
        }

        /// <summary>
        /// Republishes the item-adding event chosen on activation as the customer event.
        /// </summary>
        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(EventAggregator, itemAddingEvent);
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            NewWeightResult result;
            // The finally block clears InProgress and increments the call counter, so both happen
            // even when CheckForNewWeight throws.
            try
            {
                InProgress = true;
                result = CheckForNewWeight(itemAddingEvent.AddRequest);
            }
            finally
            {
                numberOfExecutedCheckItemCalls++;
                InProgress = false;
            }

            switch (result.Status)
            {
                case OperationResult.OperationStatusType.ScalesNotEmpty:
                    OnScalesNotEmpty(context);
                    break;
                case OperationResult.OperationStatusType.Success:
                    OnItemSuccess(context, result.DeltaWeight);
                    break;
                // A timeout can still end in an automatic confirmation for non-weighed or light
                // items; see OnTimeout.
                case OperationResult.OperationStatusType.FinishedByTimeout:
                    OnTimeout(context);
                    break;
                case OperationResult.OperationStatusType.ItemWeightGreater:
                case OperationResult.OperationStatusType.ItemWeightLess:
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
                case OperationResult.OperationStatusType.NoLightItemFlag:
                    context.Fire(SecurityScaleStateTrigger.AssistanceRequired, new SecurityScaleErrorNoLightItemEvent(itemAddingEvent.Article));
                    break;
                // These statuses fire no trigger and publish nothing, so the state stays as it is.
                case OperationResult.OperationStatusType.OperationInterrupted:
                case OperationResult.OperationStatusType.Unknown:
                    break;
                // Any status not listed above is raised as a device error carrying result.Errors.
                default:
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        /// <summary>
        /// Accepts the pending weighing at most once per instance. The check-and-set under
        /// syncObject lets only the first caller through, and since nothing here sets the flag back
        /// to false, every later call returns at once. Taking the lock again inside the property is
        /// allowed because C# locks are reentrant on the same thread.
        /// </summary>
        public override void ConfirmWeight(ISecurityScaleContext context)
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

            // The running device check is interrupted first, and only then is the weight to accept
            // chosen from the events recorded so far.
            InterruptPendingOperation(context);
            var invalidWeightingEvent = SelectEventForWeightConfirmation();

            // A recorded mismatch or not-found event supplies the weight to accept. With none, as
            // on a timeout, the current scale delta is accepted instead.
            if (invalidWeightingEvent != null)
            {
                ConfirmOnInvalidWeight(context, invalidWeightingEvent);
            }
            else
            {
                ConfirmOnTimeout(context);
            }

            Deactivated = false;
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Every event on the context passes through this handler. Only
            // SecurityScaleAbandonReceiptAddItemEvent sets the verifier flag, which interrupts the
            // pending check and marks the add as abandoned.
            subscription = context.Subscribe((SecurityScaleEvent data) =>
            {
                var verifier = new ReceiptAddItemAbandonedVerifier();
                data.Accept(verifier);
                if (verifier.IsAddItemAbandoned)
                {
                    AbandonPendingCheckItem(context);
                }
            });
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Must run before the first weight check, since OnCheckForWeightChange and every
            // handler dereference itemAddingEvent.
            AssureReceiptAddItemEventSelected(context);
            performanceNotifier = new SecurityScaleMismatchedWeightPerformanceIndicatorNotifier(EventAggregator);
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Ends a measure still running when the state is left, so it does not continue past
            // this state.
            if (performanceNotifier != null && performanceNotifier.IsMeasureStarted())
            {
                performanceNotifier.EndMeasure();
            }

            // Disposing the subscription made in OnActivating stops abandon events from reaching
            // this instance.
            subscription.Dispose();
        }

        /// <summary>
        /// Works out the expected weight, runs the device CheckItem and adjusts the reported
        /// weights by status. The raw response is kept in lastResult.
        /// </summary>
        private NewWeightResult CheckForNewWeight(SignalItemAddRequest addRequest)
        {
            var isLocalLightItem = IsLocalLightItem(addRequest);

            if (isLocalLightItem)
            {
                // Light items get a blocking two-second pause on the calling thread before the
                // device check.
                Task.Delay(new TimeSpan(0, 0, 2)).Wait();
            }

            int weight;
            // With neither a security weight nor a weighing weight, 0 is passed as the
            // expectation.
            if (!IsWeighingExpectationDefined(addRequest, out weight))
            {
                weight = 0;
            }

            // Example: a light item with no expected weight and quantity 3 is checked against its
            // first stored weight times 3. If it has no stored weight, the current scale delta is
            // used instead.
            var isMultiQuantityLightItem = IsMultiQuantityLocalLightItem(addRequest, weight);
            var initialWeight = weight;
            if (isMultiQuantityLightItem)
            {
                initialWeight = CalculateMultiQuantityLightItemWeight(addRequest);
            }

            var result = SecurityScaleDevice.CheckItem(
                addRequest.ArticlePlu,
                addRequest.Quantity,
                initialWeight,
                isLocalLightItem,
                addRequest.IsNonWeighedItem);
            var deltaWeight = result.DeltaWeight;
            var scaleWeight = result.Weight;

            switch (result.Status)
            {
                // For light items, a not-found delta is replaced by the absolute difference
                // between the device's current weight and the bag scale weight.
                case OperationResponse.OperationStatusType.ItemNotFound:
                case OperationResponse.OperationStatusType.ItemWeightNotFound:
                    if (isLocalLightItem)
                    {
                        deltaWeight = CalculateDeltaWeight();
                    }
                    break;
                case OperationResponse.OperationStatusType.ItemWeightGreater:
                case OperationResponse.OperationStatusType.ItemWeightLess:
                    // On a mismatch, Weight carries the expected weight rather than the scale
                    // reading. For multi-quantity light items, whose expectation was 0, it becomes
                    // the first stored weight times the quantity, and it stays 0 if no weight is
                    // stored.
                    scaleWeight = weight;
                    if (isMultiQuantityLightItem)
                    {
                        var secutityScaleItem = weightManagementService.GetSecurityScaleItem(addRequest);
                        if (secutityScaleItem.Weights.Count > 0)
                        {
                            scaleWeight = (int)((Decimal3)((Decimal3)Decimal3.FromDBStorageType(secutityScaleItem.Weights[0].Value) *
                                                           (decimal)addRequest.Quantity)).ToDBStorageType();
                        }
                    }

                    break;
            }

            lastResult = result;

            // The enum casts convert by numeric value, so the OperationResponse and
            // OperationResult enums must keep matching values.
            return new NewWeightResult
            {
                OperationState = (OperationResult.OperationStateType)result.OperationState,
                Errors = result.Errors.Convert(),
                Status = (OperationResult.OperationStatusType)result.Status,
                OverloadStatus = (OperationResult.ScalesOverloadStatus)result.OverloadStatus,
                StayToOverload = result.StayToOverload,
                Weight = scaleWeight,
                DeltaWeight = deltaWeight
            };
        }

        /// <summary>
        /// True only when no weight is expected, the item is light and more than one unit is added.
        /// A quantity of exactly 1 gives false.
        /// </summary>
        private bool IsMultiQuantityLocalLightItem(SignalItemAddRequest addRequest, int weight)
        {
            return weight == 0 && IsLocalLightItem(addRequest)
                               && (Decimal3)addRequest.Quantity > Decimal3.One;
        }

        private int CalculateMultiQuantityLightItemWeight(SignalItemAddRequest addRequest)
        {
            int initialWeight;
            var securityScaleItem = weightManagementService.GetSecurityScaleItem(addRequest);
            if (securityScaleItem.Weights.Count > 0)
            {
                // Example: a first stored weight converting to 0.020 with quantity 4 gives 0.080.
                // This is converted back to storage form and cast to int.
                initialWeight = (int)((Decimal3)((decimal)Decimal3.FromDBStorageType(securityScaleItem.Weights[0].Value) *
                                      (decimal)addRequest.Quantity)).ToDBStorageType();
            }
            else
            {
                initialWeight = CalculateDeltaWeight();
            }

            return initialWeight;
        }

        /// <summary>
        /// An item counts as light if the request says so or the weight management record
        /// classifies it as Light. The service is queried on every call.
        /// </summary>
        private bool IsLocalLightItem(SignalItemAddRequest addRequest)
        {
            return addRequest.IsLightItem || weightManagementService.GetSecurityScaleItem(addRequest).ItemClassification == SecurityScaleItemClassification.Light;
        }

        /// <summary>
        /// Because the difference is absolute, a reading of 530 or of 470 against a bag scale of
        /// 500 both give 30. This overload reads the device, while the overload taking a context
        /// uses context.ScaleRealWeight.
        /// </summary>
        private int CalculateDeltaWeight()
        {
            var currentItemWeight = SecurityScaleDevice.GetCurrentWeight().Weight;
            var bagScaleWeight = SecurityScaleDevice.GetCurrentBagScaleWeight();
            return Math.Abs(currentItemWeight - bagScaleWeight.Weight);
        }

        private void AssureReceiptAddItemEventSelected(ISecurityScaleContext context)
        {
            // The history must contain a SecurityScaleReceiptItemAddingEvent, otherwise Last
            // throws InvalidOperationException.
            var securityScaleReceiptAddItemEventInfo =
                GetEventHistory(context)
                    .Select((eh, idx) => new { Idx = idx, Eh = eh })
                    .Last(a => a.Eh is SecurityScaleReceiptItemAddingEvent);

            itemAddingEvent = (SecurityScaleReceiptItemAddingEvent)securityScaleReceiptAddItemEventInfo.Eh;
        }

        /// <summary>
        /// Returns, in chronological order, the history from the most recent adding event onward.
        /// For example, [A1, X, A2, Y, Z] reversed is [Z, Y, A2, X, A1]. TakeWhile keeps Z, Y and
        /// A2, setting the flag at A2 and stopping at X, and the second Reverse yields [A2, Y, Z].
        /// </summary>
        private System.Collections.Generic.IEnumerable<SecurityScaleEvent> GetEventHistory(
            ISecurityScaleContext context)
        {
            var idxSecurityScaleReceiptAddItemEvent = 0;

            return context.Transaction.GetHistory()
                .Reverse()
                .TakeWhile((eh, idx) =>
                {
                    if (idxSecurityScaleReceiptAddItemEvent == 0 && eh is SecurityScaleReceiptItemAddingEvent)
                    {
                        idxSecurityScaleReceiptAddItemEvent = 1;
                        return true;
                    }

                    return idxSecurityScaleReceiptAddItemEvent == 0;
                }).Reverse();
        }

        private void OnTimeout(ISecurityScaleContext context)
        {
            // Non-weighed articles need no scale match, so a timeout confirms and reconciles them
            // directly.
            if (itemAddingEvent.Article.IsNonWeighedArticle)
            {
                ConfirmWeight(context);
                context.SignalWeightReconciled();
                return;
            }

            // An item is light if its expected weight is below InitialThreshold or a small delta
            // is seen after two checks. Light items go to the acceptor, and if it refuses, nothing
            // happens on this pass.
            if (IsWeighingLightItem() || IsDetectedAsLightItem(context))
            {
                context.UpdateWeightStatistics();
                var deltaWeight = CalculateDeltaWeight(context);
                if (unknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(
                    new UnknownWeighingContext(
                        deltaWeight, 
                        weightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest), 
                        itemAddingEvent.AddRequest, 
                        SecurityScaleDevice.Settings)))
                {
                    ConfirmWeight(context);
                }
            }
            else
            {
                // For other items, any nonzero delta prompts the customer with a
                // DepositedWeightNotFound reconcile. A delta of 0 publishes nothing.
                context.UpdateWeightStatistics();
                if (CalculateDeltaWeight(context) > 0)
                {
                    var begin = new WeightReconcileBeginEventBuilder()
                        .WithArticleSource(itemAddingEvent)
                        .WithAuditoryInformation(AuditoryInformationType.DepositedWeightNotFound)
                        .WithMessage("SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound");

                    EventsHelper.PublishCustomerEvent(EventAggregator, begin.Build());
                }
            }
        }

        private bool IsWeighingLightItem()
        {
            int initialWeight;
            // Gives false when no expectation is defined, so items without one are not light by
            // this test.
            return IsWeighingExpectationDefined(itemAddingEvent.AddRequest, out initialWeight)
                   && initialWeight < SecurityScaleDevice.Settings.InitialThreshold;
        }

        private bool IsDetectedAsLightItem(ISecurityScaleContext context)
        {
            // Needs at least two CheckItem passes, and the delta must lie strictly between 0 and
            // InitialThreshold. With a threshold of 20, a delta of 5 qualifies, while 0 and 20 do
            // not.
            var minimumAttemptsNumberBeforeRestart = 2;
            if (numberOfExecutedCheckItemCalls >= minimumAttemptsNumberBeforeRestart)
            {
                context.UpdateWeightStatistics();

                var deltaWeight = CalculateDeltaWeight(context);
                if (deltaWeight > 0 && deltaWeight < SecurityScaleDevice.Settings.InitialThreshold)
                {
                    return true;
                }
            }

            return false;
        }

        private void OnItemSuccess(ISecurityScaleContext context, int deltaWeight)
        {
            // Records the added item with its delta weight in history before signalling
            // reconciliation.
            context.UpdateEventHistory(new SecurityScaleReceiptItemAddedEvent(itemAddingEvent.AddRequest, deltaWeight));

            context.SignalWeightReconciled();
        }

        private void OnScalesNotEmpty(ISecurityScaleContext context)
        {
            if (itemAddingEvent.Article.IsNonWeighedArticle)
            {
                ConfirmWeight(context);
                context.SignalWeightReconciled();
                return;
            }

            // The configuration chooses between calling the attendant and the plain ScalesNotEmpty
            // trigger.
            context.Fire(
                GarvoTixConfiguration.Instance.Behaviors.CheckItem.CallAttendantOnSecurityScaleNotEmptyEvent
                    ? SecurityScaleStateTrigger.AssistanceRequired
                    : SecurityScaleStateTrigger.ScalesNotEmpty,
                new SecurityScaleNotEmptyEvent());
        }

        private void OnItemWeightGreaterOrLess(ISecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            var item = weightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest);

            // The same delta as the recorded event only raises the counter and adds no history
            // entry. A different delta records a new event and leaves the counter as it is.
            if (itemWeightGreaterOrLessEvent != null && WeighingHelpers.AreWeighingsEqual(itemWeightGreaterOrLessEvent.DeltaWeight, result.DeltaWeight))
            {
                itemWeightGreaterOrLessEventCounter++;
            }
            else
            {
                itemWeightGreaterOrLessEvent = new SecurityScaleItemWeightGreaterOrLessEvent(
                    result.DeltaWeight,
                    result.Weight,
                    itemAddingEvent.AddRequest);

                context.UpdateEventHistory(itemWeightGreaterOrLessEvent);
            }

            int weight;
            // Tolerance is checked against the request's own expectation, or 0 if it has none. The
            // multi-quantity light-item adjustment from CheckForNewWeight is not applied here.
            if (!IsWeighingExpectationDefined(itemWeightGreaterOrLessEvent.AddRequest, out weight))
            {
                weight = 0;
            }

            if (ToleranceVerifier.CanAcceptUnknownWeighing(
                itemWeightGreaterOrLessEvent.DeltaWeight, 
                weight, 
                item, 
                itemWeightGreaterOrLessEvent.AddRequest, 
                SecurityScaleDevice.Settings.GlobalTolerance))
            {
                // The tolerance is logged as a percentage, so 50 permille is shown as 5%.
                logger.DebugFormat(
                    "ItemWeightDeviationAccepted: weight expected = {0}, weight collected = {1}, tolerance = {2}%",
                    weight,
                    result.DeltaWeight,
                    itemAddingEvent.Article.WeightTolerancePermille / 10.0);

                ConfirmWeight(context);
            }
            else if (itemWeightGreaterOrLessEventCounter == 1)
            {
                // The first pass records the event with the counter at 0. A second pass with an
                // equal delta raises it to 1 and publishes the prompt, and later repeats publish
                // nothing.
                var begin = new WeightReconcileBeginEventBuilder()
                    .WithSourceDependentDefaultBehavior(itemWeightGreaterOrLessEvent)
                    .WithArticleSource(itemAddingEvent);

                EventsHelper.PublishCustomerEvent(EventAggregator, begin.Build());
            }
        }

        private void OnItemWeightNotFound(ISecurityScaleContext context, NewWeightResult result)
        {
            context.UpdateWeightStatistics();

            if (itemWeightNotFoundEvent != null && WeighingHelpers.AreWeighingsEqual(itemWeightNotFoundEvent.DeltaWeight, result.DeltaWeight))
            {
                itemWeightNotFoundEventCounter++;
            }
            else
            {
                itemWeightNotFoundEvent = new SecurityScaleItemWeightNotFoundEvent(
                    result.DeltaWeight,
                    result.Weight,
                    itemAddingEvent.AddRequest);

                context.UpdateEventHistory(itemWeightNotFoundEvent);
            }

            // Accepting returns at once, so the performance measure below only starts for
            // weighings that are not accepted.
            if (
                unknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(
                    new UnknownWeighingContext(
                        itemWeightNotFoundEvent.DeltaWeight,
                        weightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest),
                        itemWeightNotFoundEvent.AddRequest,
                        SecurityScaleDevice.Settings)))
            {
                ConfirmWeight(context);
                return;
            }
            else if (itemWeightNotFoundEventCounter == 1)
            {
                var begin = new WeightReconcileBeginEventBuilder()
                    .WithSourceDependentDefaultBehavior(itemWeightNotFoundEvent)
                    .WithArticleSource(itemAddingEvent);

                EventsHelper.PublishCustomerEvent(EventAggregator, begin.Build());
            }

            // The measure starts once the counter exceeds 2, that is, on the third repeat of an
            // equal delta.
            if (itemWeightNotFoundEventCounter > 2 && !performanceNotifier.IsMeasureStarted())
            {
                performanceNotifier.StartMeasure();
            }
        }

        private void OnItemNotFound(ISecurityScaleContext context, NewWeightResult result)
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

            // Evaluated once and reused by all three branches below.
            var canAcceptUnknownWeight = 
                unknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(
                    new UnknownWeighingContext(
                        itemNotFoundEvent.DeltaWeight,
                        weightManagementService.GetSecurityScaleItem(itemAddingEvent.AddRequest),
                        itemNotFoundEvent.AddRequest,
                        SecurityScaleDevice.Settings));

            // Even an acceptable weighing is not confirmed on its first sighting, when the counter
            // is 0. At least one repeat is needed.
            if (canAcceptUnknownWeight && itemNotFoundEventCounter >= 1)
            {
                ConfirmWeight(context);
            }
            else if (!canAcceptUnknownWeight && itemNotFoundEventCounter == 1)
            {
                // Prompts the customer only when the repeat first brings the counter to 1.
                var begin = new WeightReconcileBeginEventBuilder()
                    .WithSourceDependentDefaultBehavior(itemNotFoundEvent)
                    .WithArticleSource(itemAddingEvent);

                EventsHelper.PublishCustomerEvent(EventAggregator, begin.Build());
            }

            // Unlike OnItemWeightNotFound, the measure starts from the first repeat of an
            // unaccepted weighing.
            if (!canAcceptUnknownWeight && itemNotFoundEventCounter >= 1 && !performanceNotifier.IsMeasureStarted())
            {
                performanceNotifier.StartMeasure();
            }
        }

        private void OnGeneralError(ISecurityScaleContext context, NewWeightResult result)
        {
            // An overloaded scale moves the state machine through UnexpectedWeightIncrease. Any
            // other general error is thrown.
            if (result.OverloadStatus == OperationResult.ScalesOverloadStatus.OverloadedWeight)
            {
                context.Fire(
                        SecurityScaleStateTrigger.UnexpectedWeightIncrease,
                        new SecurityScaleWeightOverloadedEvent());
            }
            else
            {
                throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        private int CalculateDeltaWeight(ISecurityScaleContext context)
        {
            var bagScaleWeight = GetCurrentBagScaleWeight();
            // Uses context.ScaleRealWeight rather than a fresh device reading, with the same
            // absolute difference.
            return Math.Abs(context.ScaleRealWeight - bagScaleWeight.Weight);
        }

        private SecurityScale.Interfaces.Controllers.Entities.ReadWeightResult GetCurrentBagScaleWeight()
        {
            var result = SecurityScaleDevice.GetCurrentBagScaleWeight();
            // Converts the device result into the interfaces type. The result has no status to
            // carry over.
            return new SecurityScale.Interfaces.Controllers.Entities.ReadWeightResult
            {
                OperationState = (OperationResult.OperationStateType)result.OperationState,
                Errors = result.Errors.Convert(),
                OverloadStatus = (OperationResult.ScalesOverloadStatus)result.OverloadStatus,
                StayToOverload = result.StayToOverload,
                Weight = result.Weight,
            };
        }

        private void AbandonPendingCheckItem(ISecurityScaleContext context)
        {
            InterruptPendingOperation(context);
            // Set after the interruption so the context knows the add was abandoned.
            context.AbandonedAddItem = true;
        }

        /// <summary>
        /// When several events exist, the priority is mismatch, then ItemNotFound, then
        /// ItemWeightNotFound. Null means nothing invalid was recorded.
        /// </summary>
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
        /// Accepts the current scale delta as the item weight.
        /// </summary>
        private void ConfirmOnTimeout(ISecurityScaleContext context)
        {
            context.UpdateWeightStatistics();

            var oldWeight = new NewWeightResult { DeltaWeight = CalculateDeltaWeight(context) };
            weightManagementService.SignalWeightAccepted(itemAddingEvent.AddRequest, oldWeight.DeltaWeight);
            context.UpdateEventHistory(
                new SecurityScaleItemWeightAcceptedEvent(itemAddingEvent.AddRequest, oldWeight.DeltaWeight));
            ConfirmScalesWeight();
            // Success is signalled whatever ConfirmScalesWeight returns.
            OnItemSuccess(context, oldWeight.DeltaWeight);
        }

        private void ConfirmOnInvalidWeight(
            ISecurityScaleContext context,
            SecurityScaleInvalidWeighingEvent @event)
        {
            weightManagementService.SignalWeightAccepted(@event.AddRequest, @event.DeltaWeight);
            context.UpdateEventHistory(
                new SecurityScaleItemWeightAcceptedEvent(@event.AddRequest, @event.DeltaWeight));
            // Disposes the completion signaler, if one is present, before confirming.
            context.ScoStateTaskCompletionSignaler?.Dispose();
            var confirmScalesWeightResult = ConfirmScalesWeight();
            // Here the item is reported added only when the offset was confirmed with Success.
            if (confirmScalesWeightResult.OperationState == OperationResult.OperationStateType.Success)
            {
                OnItemSuccess(context, @event.DeltaWeight);
            }
        }

        private ConfirmScalesWeightResult ConfirmScalesWeight()
        {
            // ItemNotFound skips the offset confirmation and returns a result whose OperationState
            // keeps its default.
            if (lastResult.Status == OperationResponse.OperationStatusType.ItemNotFound)
            {
                return new ConfirmScalesWeightResult();
            }

            // ItemWeightNotFound skips confirmation only for items that are not light; light items
            // still confirm the offset.
            if (lastResult.Status == OperationResponse.OperationStatusType.ItemWeightNotFound
                && !IsLocalLightItem(itemAddingEvent.AddRequest))
            {
                return new ConfirmScalesWeightResult();
            }

            SecurityScaleDevice.ConfirmCurrentBagScaleWeightOffset();

            return new ConfirmScalesWeightResult { OperationState = OperationResult.OperationStateType.Success };
        }

        private static bool IsWeighingExpectationDefined(
            SignalItemAddRequest signalItemAddRequest,
            out int weight)
        {
            // A security weight takes precedence, and the weighing-item weight is only consulted
            // when there is none.
            if (signalItemAddRequest.HasSecurityWeight(out weight))
            {
                return true;
            }

            return signalItemAddRequest.IsWeighingItem(out weight);
        }

        /// <summary>
        /// Every read and write is locked and every write is logged. ConfirmWeight already holds
        /// the same lock, which the reentrant lock allows.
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
        /// The null visitor ignores all events, and only the override below reacts, to the abandon
        /// event.
        /// </summary>
        private class ReceiptAddItemAbandonedVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsAddItemAbandoned
            {
                get;
                private set;
            }

            public override void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
            {
                IsAddItemAbandoned = true;
            }
        }
    }
}
