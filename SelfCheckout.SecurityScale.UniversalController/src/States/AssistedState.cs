/*
 * In assisted mode this scale state ignores weight checks and confirmations and reacts only to the
 * events that carry it in or out. Activate and Deactivate both hand the event to the nested
 * visitor. Depending on the event type, the visitor either ends the pending operation by disposing
 * a completion signaler on the context or tells the context the weight is reconciled.
 */
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal class AssistedState : ISecurityScaleState
    {
        public string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Weight changes are not checked while this state is current.
        /// </summary>
        public void CheckForWeightChange(ISecurityScaleContext context)
        {
        }

        public void ConfirmWeight(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// A null event is skipped. Otherwise the same visitor runs on entry as on leaving, so an
        /// event is handled whichever transition carries it.
        /// </summary>
        public void Activate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            if (@event != null)
            {
                @event.Accept(new SecurityScaleEventAssistedModeVisitor(context));
            }
        }

        public void Deactivate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            if (@event != null)
            {
                @event.Accept(new SecurityScaleEventAssistedModeVisitor(context));
            }
        }

        /// <summary>
        /// If user performing one of the operations that is finished after he presses "Monit?" button or pacakage of products left alone,
        /// we have to inform main controller that he should resume from checkpoint.
        /// </summary>
        private class SecurityScaleEventAssistedModeVisitor : SecurityScaleEventNullVisitor
        {
            private readonly ISecurityScaleContext context;

            public SecurityScaleEventAssistedModeVisitor(ISecurityScaleContext context)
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

            /// <summary>
            /// Unlike the other item events, a rejected weight disposes
            /// ScoStateTaskCompletionSignaler rather than the add-task signaler.
            /// </summary>
            public override void Visit(SecurityScaleItemWeightRejectedEvent @event)
            {
                context.ScoStateTaskCompletionSignaler.Dispose();
            }

            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Unexpected additions and customer bags are settled by marking the weight reconciled
            /// instead of disposing a signaler. Event types not overridden here are left to the
            /// base visitor.
            /// </summary>
            public override void Visit(SecurityScaleUnexpectedAddEvent @event)
            {
                context.SignalWeightReconciled();
            }

            public override void Visit(SecurityScaleCustomerOwnBagEvent @event)
            {
                context.SignalWeightReconciled();
            }
        }
    }
}
