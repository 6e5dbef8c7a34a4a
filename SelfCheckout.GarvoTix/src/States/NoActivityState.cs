/*
 * Defines a security scale state with no behaviour of its own: every hook it overrides has an
 * empty body. These are customer event publishing, weight-change checks and the four activation
 * and deactivation steps. Its constructor only forwards the device, event aggregator and register
 * service to SecurityScaleState.
 */
using Caliburn.Micro;

using Core.Types;

using SelfCheckout.CashRegister;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;

namespace SelfCheckout.GarvoTix.States
{
    internal class NoActivityState : SecurityScaleState
    {
        public NoActivityState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
        }

        /// <summary>
        /// This override publishes no customer event.
        /// </summary>
        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// Weight changes get no handling in this override.
        /// </summary>
        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// Unlike InitialBasketAcceptanceMonitoringState, activation here keeps no reference to the
        /// triggering event.
        /// </summary>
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
