using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    /// <summary>
    ///     Event to indicate that a transaction is started with an initial basket.
    /// </summary>
    public class SecurityScaleTransactionStartWithInitialBasketEvent : SecurityScaleEvent
    {
        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
