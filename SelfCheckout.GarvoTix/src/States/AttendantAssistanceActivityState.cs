namespace SelfCheckout.GarvoTix.States
{
    using Caliburn.Micro; // { IEventAggregator };
    using Core.Types;     // { NotNull }
    using SelfCheckout.CashRegister;
    using SelfCheckout.GarvoTix.Devices.SecurityScale;
    using SelfCheckout.SecurityScale.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces.Events;
    using SelfCheckout.SecurityScale.Interfaces.Interactions;

    /// <summary>Attendant assistance activity state.</summary>
    internal class AttendantAssistanceActivityState : SecurityScaleState
    {
        /// <summary> Initializes a new instance of the <see cref="AttendantAssistanceActivityState" /> class. </summary>
        /// <param name="securityScaleDevice"> The device. </param>
        /// <param name="eventAggregator"> The event aggregator. </param>
        /// <param name="cashRegisterService"> The cash register service. </param>
        public AttendantAssistanceActivityState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
        }

        /// <summary>Called when weight change is required to be checked.</summary>
        /// <param name="context"> The context. </param>
        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// Publishes the customer event.
        /// </summary>
        /// <param name="context">Security scale context.</param>
        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(this.EventAggregator, "SecurityScaleMessage.AttendantAssistanceActivityState");
        }

        /// <summary>Tells a state that it is becoming active.</summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        /// <summary>Tells a state that it is active.</summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        /// <summary>Tells a state that it is becoming inactive.</summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        /// <summary>Tells a state that it is no longer active.</summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }
    }
}
