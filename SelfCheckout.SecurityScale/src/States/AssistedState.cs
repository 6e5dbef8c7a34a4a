/*
 * Security-scale state used at the Assisted security level. Here weight checks and weight
 * confirmation do nothing. Entering or leaving the state sends the triggering event through a
 * visitor that settles the pending signal for that event instead of monitoring the scale. A null
 * event is ignored.
 */
namespace SelfCheckout.SecurityScale.States
{
    using Contracts;
    using Contracts.Entities;
    using Contracts.Events;
    using SecurityScale.Helpers;

    internal class AssistedState : ISecurityScaleState
    {
        public string Name => GetType().Name;

        public void CheckForWeightChange(SecurityScaleContext context)
        {
        }

        public void ConfirmWeight(SecurityScaleContext context)
        {
        }

        public void Activate(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Activate and Deactivate run the same visitor, so an event is handled the same way
            // whichever transition carries it.
            @event?.Accept(new SecurityScaleEventAssistedModeVisitor(context));
        }

        public void Deactivate(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            @event?.Accept(new SecurityScaleEventAssistedModeVisitor(context));
        }

        /// <summary>
        /// Event types not overridden here go to the null-visitor base class. Most item events
        /// dispose the add-task signaler. A weight rejection disposes the general task signaler
        /// instead. An unexpected add or a customer's own bag is marked as reconciled.
        /// </summary>
        private class SecurityScaleEventAssistedModeVisitor : SecurityScaleEventNullVisitor
        {
            private readonly SecurityScaleContext context;

            public SecurityScaleEventAssistedModeVisitor(SecurityScaleContext context)
            {
                this.context = context;
            }

            public override void Visit(SecurityScaleItemNotFoundEvent @event)
            {
                context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleItemWeightNotFoundEvent @event)
            {
                context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
            {
                context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleItemWeightAcceptedEvent @event)
            {
                context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleItemWeightRejectedEvent @event)
            {
                // This is the only handler that disposes ScoStateTaskCompletionSignaler rather
                // than the add-task signaler.
                context.ScoStateTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleUnexpectedAddEvent @event)
            {
                // An unexpected add is reconciled on the spot instead of raising an alert.
                context.SignalWeightReconciled();
            }

            public override void Visit(SecurityScaleCustomerOwnBagEvent @event)
            {
                context.SignalWeightReconciled();
            }
        }
    }
}
