/*
 * Scale state used while an attendant works at the lane. Weight changes are not checked here. The
 * same message key goes to both the customer and the attendant. On exit, any pending add-task
 * signaler is disposed so its waiter is released.
 */
namespace SelfCheckout.SecurityScale.States
{
    using Contracts.Entities;

    using Interactions;

    internal class AttendantAssistanceActivityState : SecurityScaleState
    {
        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
        }

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(context.EventAggregator, "SecurityScaleMessage.AttendantAssistanceActivityState");
            EventsHelper.PublishAttendantEvent(context.EventAggregator, "SecurityScaleMessage.AttendantAssistanceActivityState");
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // The null-conditional means that leaving the state with no add task pending does
            // nothing.
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }
    }
}
