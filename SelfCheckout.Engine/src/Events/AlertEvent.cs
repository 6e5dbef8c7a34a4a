/*
 * Base for alert events, carrying a string that identifies which alert is concerned.
 */
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.Events
{
    public abstract class AlertEvent : SelfCheckoutEvent
    {
        protected AlertEvent(string type)
        {
            Type = type;
        }

        public string Type { get; }

        /// <summary>
        /// Invoke and revoke events both reach the same Visit(AlertEvent) overload, so a visitor
        /// must check the runtime type to tell them apart.
        /// </summary>
        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
