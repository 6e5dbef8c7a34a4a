/*
 * Waits for the scale to be emptied after it was found not empty. The event that activated this
 * state is kept and published to the customer on the first weight check. Each check succeeds when
 * the monitor's last reported weight is within the configured tolerance of zero; it then publishes
 * the reconcile end event and fires NoActivity with a weight reconciled event. Otherwise nothing
 * happens until the next check. ConfirmWeight keeps the base behavior.
 */
namespace SelfCheckout.SecurityScale.UniversalController.States
{
using CashRegister;
using Caliburn.Micro;
using Configurations;
using Core.Types;
using Engine.Interfaces;
using Interfaces;
using Interfaces.Controllers.Entities;
using Interfaces.Events;
using Interfaces.Helpers;
using Interfaces.Interactions;

internal class ScaleNotEmptyMonitoringState : SecurityScaleState
{
    /// <summary>
    /// Null when the activating event is of another type, because of the as cast.
    /// </summary>
    private SecurityScaleNotEmptyEvent scaleNotEmptyEvent;

    public ScaleNotEmptyMonitoringState(
        [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration,
        [NotNull] IEventAggregator eventAggregator,
        [NotNull] LorleRelRegisterService cashRegisterService,
        [NotNull] ScaleMonitor scaleMonitor)
        : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
    {
    }

    protected override void PublishCustomerEvent(ISecurityScaleContext context)
    {
        // Set in OnActivating, which runs inside Activate before any check can publish it.
        this.EventAggregator.PublishCustomerEvent(this.scaleNotEmptyEvent);
    }

    protected override void OnCheckForWeightChange(ISecurityScaleContext context)
    {
        ZeroWeightResult result;

        try
        {
            this.InProgress = true;
            result = this.CheckForZeroWeight();
        }
        finally
        {
            this.InProgress = false;
        }

        // GeneralError means the scale still reads weight; the state stays active for the next
        // check.
        switch (result.Status)
        {
            case OperationResult.OperationStatusType.Success:
                this.EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
                context.Fire(SecurityScaleStateTrigger.NoActivity, new SecurityScaleWeightReconciledEvent());
                break;
            case OperationResult.OperationStatusType.GeneralError:
                break;
        }
    }

    protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
        this.scaleNotEmptyEvent = @event as SecurityScaleNotEmptyEvent;
    }

    protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
        // Disposes the add-task signaler held by the context, if any, as soon as this state is
        // entered.
        context.ScoStateAddTaskCompletionSignaler?.Dispose();
    }

    protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    /// <summary>
    /// Compares the monitor's last reported weight, not the basket, with zero, so the basket
    /// contents play no part in this check.
    /// </summary>
    private ZeroWeightResult CheckForZeroWeight()
    {
        OperationResult.OperationStatusType operationResult = WeighingHelpers.IsWeighingForFixedToleranceAcceptable(
                                                                        this.LastScaleStateChangedEvent.Value.LastKnownWeight,
                                                                        0,
                                                                        this.Configuration.WeighingEqualityAcceptableDistance)
                                                                ? OperationResult.OperationStatusType.Success
                                                                : OperationResult.OperationStatusType.GeneralError;

        return new ZeroWeightResult { Status = operationResult };
    }
}
}
