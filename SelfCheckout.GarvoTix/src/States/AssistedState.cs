namespace SelfCheckout.GarvoTix.States
{
    using SelfCheckout.SecurityScale.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces.Events;
    using SelfCheckout.SecurityScale.Interfaces.Helpers;

    /// <summary>
    /// Assisted state operation.
    /// </summary>
    internal class AssistedState : ISecurityScaleState
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Called when weight change is required to be checked.
        /// </summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        public void CheckForWeightChange(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// Confirms the weight on the customer side.
        /// </summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        public void ConfirmWeight(ISecurityScaleContext context)
        {
        }

        /// <summary>
        /// Activates the current state.
        /// </summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        public void Activate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            if (@event != null)
            {
                @event.Accept(new SecurityScaleEventAssistedModeVisitor(context));
            }
        }

        /// <summary>
        /// Deactivates the current state.
        /// </summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        public void Deactivate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            if (@event != null)
            {
                @event.Accept(new SecurityScaleEventAssistedModeVisitor(context));
            }
        }

        /// <summary>
        /// Security scale event assisted mode visitor.
        /// </summary>
        private class SecurityScaleEventAssistedModeVisitor : SecurityScaleEventNullVisitor
        {
            /// <summary>
            /// Security scale context.
            /// </summary>
            private readonly ISecurityScaleContext context;

            /// <summary>
            /// Initializes a new instance of the <see cref="SecurityScaleEventAssistedModeVisitor"/>
            /// class.
            /// </summary>
            /// <param name="context">Security scale context.</param>
            public SecurityScaleEventAssistedModeVisitor(ISecurityScaleContext context)
            {
                this.context = context;
            }

            /// <summary>Handles a scanned PLU that was not in the database.</summary>
            /// <param name="event">The event. Must not be null.</param>
            public override void Visit(SecurityScaleItemNotFoundEvent @event)
            {
                this.context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Visits the specified security scale item weight not found event.
            /// </summary>
            /// <param name="event">The security scale item weight not found event.</param>
            public override void Visit(SecurityScaleItemWeightNotFoundEvent @event)
            {
                this.context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Visits the specified security scale item weight greater or less event.
            /// </summary>
            /// <param name="event">The security scale item weight greater or less event.</param>
            public override void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
            {
                this.context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Visits the specified security scale item weight accepted event.
            /// </summary>
            /// <param name="event">The security scale item weight accepted event.</param>
            public override void Visit(SecurityScaleItemWeightAcceptedEvent @event)
            {
                this.context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Visits the specified security scale item weight rejected event.
            /// </summary>
            /// <param name="event">The security scale item weight rejected event.</param>
            public override void Visit(SecurityScaleItemWeightRejectedEvent @event)
            {
                this.context.ScoStateTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Visits the specified security scale receipt item adding event.
            /// </summary>
            /// <param name="event">The security scale receipt item adding event.</param>
            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                this.context.ScoStateAddTaskCompletionSignaler.Dispose();
            }

            /// <summary>
            /// Visits the specified security scale unexpected add event.
            /// </summary>
            /// <param name="event">The security scale unexpected add event.</param>
            public override void Visit(SecurityScaleUnexpectedAddEvent @event)
            {
                this.context.SignalWeightReconciled();
            }

            /// <summary>
            /// Visits the specified security scale customer own bag event.
            /// </summary>
            /// <param name="event">The security scale customer own bag event.</param>
            public override void Visit(SecurityScaleCustomerOwnBagEvent @event)
            {
                this.context.SignalWeightReconciled();
            }
        }
    }
}
