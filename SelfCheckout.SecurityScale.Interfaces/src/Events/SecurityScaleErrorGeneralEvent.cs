/*
 * Error scale event carrying a free-text message; Accept dispatches it to the general-error
 * visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleErrorGeneralEvent : SecurityScaleErrorEvent
    {
        public string Message { get; }

        public SecurityScaleErrorGeneralEvent(string message)
        {
            Message = message;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
