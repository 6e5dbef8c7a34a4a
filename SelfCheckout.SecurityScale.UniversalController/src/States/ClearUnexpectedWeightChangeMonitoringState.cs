/*
 * Waits for an unexpected weight change on the security scale to be undone or accepted. On
 * activation it measures the gap between the scale's real weight and the basket's expected weight,
 * starts an increase or decrease performance measurement to match, and ends that measurement on
 * deactivation. Each weight check compares the basket weight with the scale monitor's last
 * reported weight within the configured fixed tolerance. A match signals reconciliation on the
 * context. A mismatch goes to OnTimeout, which records a new unexpected add or remove event only
 * when the gap has changed. ConfirmWeight instead folds the remaining gap into the basket as
 * unrelated weight before the shared confirmation runs.
 */
namespace SelfCheckout.SecurityScale.UniversalController.States
{
using System;

using CashRegister;
using Caliburn.Micro;
using Configurations;
using Core.Types;
using Engine.Interfaces;
using Engine.Measures;
using Interfaces;
using Interfaces.Controllers.Entities;
using Interfaces.Events;
using Interfaces.Helpers;
using Interfaces.Measures;

internal class ClearUnexpectedWeightChangeMonitoringState : SecurityScaleState
{
    /// <summary>
    /// Created in OnActivated; the null-conditional call in OnDeactivated covers a deactivation
    /// that comes without a prior activation.
    /// </summary>
    private PerformanceIndicatorNotifier performanceNotifier;
    /// <summary>
    /// Gap of scale real weight minus basket weight, as last reported; OnTimeout compares against
    /// it so an unchanged gap is not recorded twice.
    /// </summary>
    private int lastKnownDeltaWeight;

    public ClearUnexpectedWeightChangeMonitoringState(
        [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration,
        [NotNull] IEventAggregator eventAggregator,
        [NotNull] LorleRelRegisterService cashRegisterService,
        [NotNull] ScaleMonitor scaleMonitor)
        : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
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
            // InProgress is cleared in finally, so an exception from the check cannot leave it
            // set.
            this.InProgress = true;
            result = this.CheckForUnexpectedWeightChangeCleared(context.Transaction.Basket);
        }
        finally
        {
            this.InProgress = false;
        }

        // The check yields only Success or GeneralError, so no other status reaches this switch.
        switch (result.Status)
        {
            case OperationResult.OperationStatusType.GeneralError:
                this.OnTimeout(context);
                break;

            case OperationResult.OperationStatusType.Success:
                context.SignalWeightReconciled();
                break;
        }
    }

    public override void ConfirmWeight(ISecurityScaleContext context)
    {
        ISecurityScaleBasket basket = context.Transaction.Basket;
        // Positive when the scale reads heavier than the basket. Last known 1250 and basket 1200
        // add 50, after which both agree; the base call then publishes the end event and fires the
        // trigger.
        var unrelatedWeight = this.LastScaleStateChangedEvent.Value.LastKnownWeight - basket.Weight;
        basket.AddUnrelatedWeight(unrelatedWeight);

        base.ConfirmWeight(context);
    }

    protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
        // Example: real weight 830 and basket 800 give 30, which chooses the increase notifier; a
        // gap of zero or below chooses the decrease notifier.
        this.lastKnownDeltaWeight = CalculateDeltaWeight(context);
        this.performanceNotifier = this.lastKnownDeltaWeight > 0
                                    ? this.CreateUnexpectedIncreasePerformanceIndicatorNotifier()
                                    : this.CreateUnexpectedDecreasePerformanceIndicatorNotifier();
        this.performanceNotifier.StartMeasure();
    }

    protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
        this.performanceNotifier?.EndMeasure();
        context.ScoStateRemoveTaskCompletionSignaler?.Dispose();
    }

    private UnexpectedWeightChangeClearedResult CheckForUnexpectedWeightChangeCleared(ISecurityScaleBasket basket)
    {
        return new UnexpectedWeightChangeClearedResult
                    {
                        Status =
                            this.IsCurrentWeighingAcceptable(basket)
                                ? OperationResult.OperationStatusType.Success
                                : OperationResult.OperationStatusType.GeneralError
                    };
    }

    private bool IsCurrentWeighingAcceptable(ISecurityScaleBasket basket) =>
        WeighingHelpers.IsWeighingForFixedToleranceAcceptable(
                                                                basket.Weight,
                                                                this.LastScaleStateChangedEvent.Value.LastKnownWeight,
                                                                this.Configuration.WeighingEqualityAcceptableDistance);

    private void OnTimeout(ISecurityScaleContext context)
    {
        // The gap is recomputed from the real weight, not from the monitor's last reported weight
        // that decided the mismatch. An equal gap returns early, so repeated failed checks on an
        // unchanged scale add nothing to history: 30 then 30 records nothing, while 30 then -20
        // records a remove of 20.
        context.UpdateWeightStatistics();

        int deltaWeight = CalculateDeltaWeight(context);
        if (deltaWeight == this.lastKnownDeltaWeight)
        {
            return;
        }

        this.lastKnownDeltaWeight = deltaWeight;

        SecurityScaleEvent @event;
        // Only a strictly positive gap counts as an addition; zero and negative gaps are recorded
        // as removals carrying the absolute value.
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

    /// <summary>
    /// Positive means the scale holds more than the basket expects.
    /// </summary>
    private int CalculateDeltaWeight(ISecurityScaleContext context) =>
        context.ScaleRealWeight - context.Transaction.Basket.Weight;

    private PerformanceIndicatorNotifier CreateUnexpectedIncreasePerformanceIndicatorNotifier() => new SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier(this.EventAggregator);

    private PerformanceIndicatorNotifier CreateUnexpectedDecreasePerformanceIndicatorNotifier() => new SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier(this.EventAggregator);
}
}
