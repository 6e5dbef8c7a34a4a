/*
 * Scale event recording only a weight difference, with its own visitor overload; the null
 * visitor's handler for it cannot be overridden.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleIgnoredUnexpectedAddEvent : SecurityScaleEvent
    {
        public int DeltaWeight { get; }

        public SecurityScaleIgnoredUnexpectedAddEvent(int deltaWeight)
        {
            DeltaWeight = deltaWeight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
