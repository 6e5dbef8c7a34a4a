/*
 * A scale state in which the controller does nothing: every override, from publishing customer
 * events to weight checks and each activation and deactivation step, is empty, so entering,
 * holding or leaving it triggers no work of its own.
 */
namespace SelfCheckout.SecurityScale.UniversalController.States
{
using CashRegister;
using Caliburn.Micro;
using Configurations;
using Engine.Interfaces;
using Interfaces;
using Interfaces.Events;

internal class NoActivityState : SecurityScaleState
{
    public NoActivityState(UniversalWeighingControllerBehaviorsConfiguration configuration, IEventAggregator eventAggregator, LorleRelRegisterService cashRegisterService, ScaleMonitor scaleMonitor)
        : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
    {
    }

    protected override void PublishCustomerEvent(ISecurityScaleContext context)
    {
    }

    /// <summary>
    /// Returning without action means a weight change here raises no alert or transition from this
    /// class.
    /// </summary>
    protected override void OnCheckForWeightChange(ISecurityScaleContext context)
    {
    }

    protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }

    protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
    {
    }
}
}
