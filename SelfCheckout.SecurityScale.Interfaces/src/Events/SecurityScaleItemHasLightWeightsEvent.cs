/*
 * Error scale event naming only an article PLU, with no Article object; Accept dispatches it to
 * its own visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemHasLightWeightsEvent : SecurityScaleErrorEvent
    {
        public string ArticlePlu { get; }

        public SecurityScaleItemHasLightWeightsEvent(string articlePlu)
        {
            ArticlePlu = articlePlu;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
