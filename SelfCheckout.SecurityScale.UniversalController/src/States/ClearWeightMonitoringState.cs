/*
 * Waits at the end of a transaction for the scale to be emptied. The first weight check prompts
 * the customer, adding a wait-please sound only when the real weight is not zero, and then blocks
 * the calling thread for two seconds. A check succeeds once the monitor's last reported weight is
 * within the configured tolerance of zero. Success, any status other than GeneralError, and
 * ConfirmWeight all clear the recorded states, publish the reconcile end event and fire NoActivity
 * with a transaction end event. A lock-guarded flag keeps deactivation and the exception path from
 * clearing the states again after they have been cleared.
 */
namespace SelfCheckout.SecurityScale.UniversalController.States
{
using System;
using System.Threading.Tasks;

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

internal class ClearWeightMonitoringState : SecurityScaleState
{
    /// <summary>
    /// Guards statesClearedOnExit through the StatesClearedOnExit property.
    /// </summary>
    private readonly object syncObject = new object();

    private bool statesClearedOnExit;

    public ClearWeightMonitoringState(
        [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration,
        [NotNull] IEventAggregator eventAggregator,
        [NotNull] LorleRelRegisterService cashRegisterService,
        [NotNull] ScaleMonitor scaleMonitor)
        : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
    {
    }

    protected override void PublishCustomerEvent(ISecurityScaleContext context)
    {
        if (context.ScaleRealWeight != 0)
        {
            this.EventAggregator.PublishCustomerEvent(
                                                        AuditoryInformationType.WaitPlease,
                                                        "SecurityScaleMessage.ClearWeightMonitoringState");
        }
        else
        {
            this.EventAggregator.PublishCustomerEvent("SecurityScaleMessage.ClearWeightMonitoringState");
        }

        // Blocks the calling thread. The base calls this just before OnCheckForWeightChange, so
        // the first check is delayed by the same two seconds.
        Task.Delay(TimeSpan.FromMilliseconds(2000)).Wait();
    }

    protected override void OnCheckForWeightChange(ISecurityScaleContext context)
    {
        try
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

            // GeneralError means weight is still on the scale; nothing happens and the next check
            // tries again.
            switch (result.Status)
            {
                case OperationResult.OperationStatusType.Success:
                    this.OnSuccess(context);
                    break;
                case OperationResult.OperationStatusType.GeneralError:
                    break;
                default:
                    this.OnInterruptOrError(context);
                    break;
            }
        }
        catch (Exception)
        {
            this.OnCriticalError(context);
            throw;
        }
    }

    /// <summary>
    /// Skips the base confirmation, so no receipt-dependent trigger is chosen; a manual
    /// confirmation ends the transaction just as an emptied scale does.
    /// </summary>
    public override void ConfirmWeight(ISecurityScaleContext context)
    {
        this.OnSuccess(context);
    }

    protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
        // Clears the states only if neither success nor the exception path has already done so.
        if (!this.StatesClearedOnExit)
        {
            this.ClearStates(context);
        }
    }

    protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
        context.ScoStateTaskCompletionSignaler?.Dispose();
    }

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

    /// <summary>
    /// Statistics are refreshed before ClearStates records the cleared event, and the end event is
    /// published before the trigger moves the state machine on.
    /// </summary>
    private void OnSuccess(ISecurityScaleContext context)
    {
        context.UpdateWeightStatistics();
        this.ClearStates(context);
        this.EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
        context.Fire(SecurityScaleStateTrigger.NoActivity, new SecurityScaleTransactionEndEvent());
    }

    private void OnInterruptOrError(ISecurityScaleContext context)
    {
        // just clear the states and allow the same operation to do again in the next transaction
        this.OnSuccess(context);
    }

    private void OnCriticalError(ISecurityScaleContext context)
    {
        if (!this.StatesClearedOnExit)
        {
            this.ClearStates(context);
        }

        context.UpdateEventHistory(new SecurityScaleTransactionEndEvent());
    }

    /// <summary>
    /// Records a receipt cleared event with the current real weight, which can be non-zero when
    /// deactivation comes before the scale is empty, and then sets the flag.
    /// </summary>
    private void ClearStates(ISecurityScaleContext context)
    {
        context.UpdateWeightStatistics();
        context.UpdateEventHistory(new SecurityScaleReceiptClearedEvent(context.ScaleRealWeight));
        this.StatesClearedOnExit = true;
    }

    /// <summary>
    /// Reads and writes go through syncObject, so the check path and the deactivation path see a
    /// consistent value.
    /// </summary>
    private bool StatesClearedOnExit
    {
        get
        {
            lock (this.syncObject)
            {
                return this.statesClearedOnExit;
            }
        }
        set
        {
            lock (this.syncObject)
            {
                this.statesClearedOnExit = value;
            }
        }
    }
}
}
