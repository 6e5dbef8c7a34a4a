/*
 * Error event that carries free text. SecurityScaleContext creates it from joined device errors
 * when tare fails or an unexpected error is reported.
 */
using JetBrains.Annotations;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleErrorGeneralEvent : SecurityScaleErrorEvent
    {
        public string Message { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleErrorGeneralEvent([NotNull] string message)
        {
            Message = message;
        }
    }
}
