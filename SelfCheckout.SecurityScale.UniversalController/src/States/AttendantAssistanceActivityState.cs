/*
 * Scale state for attendant assistance. It skips weight checks, remembers the event that brought
 * it in and republishes that event as the customer event, and on leaving disposes the add-task
 * completion signaler if the context has one.
 */
using Caliburn.Micro;
using SelfCheckout.CashRegister;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SelfCheckout.SecurityScale.UniversalController.Configurations;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal class AttendantAssistanceActivityState
        : SecurityScaleState
    {
        /// <summary>
        /// Null until OnActivating runs; PublishCustomerEvent passes on whatever it holds.
        /// </summary>
        private SecurityScaleEvent initiatingEvent;

        public AttendantAssistanceActivityState(UniversalWeighingControllerBehaviorsConfiguration configuration, IEventAggregator eventAggregator, LorleRelRegisterService cashRegisterService, ScaleMonitor scaleMonitor)
            : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
        {
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
        }

        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(EventAggregator, this.initiatingEvent);
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            this.initiatingEvent = @event;
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {

        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // The null-conditional call lets the state be left when no add task is pending.
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }
    }
}
