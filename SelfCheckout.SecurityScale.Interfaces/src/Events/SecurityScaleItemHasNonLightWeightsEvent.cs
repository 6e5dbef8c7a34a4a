/*
 * Error scale event naming only an article PLU; it mirrors the light-weights event and differs
 * only by type, which picks its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemHasNonLightWeightsEvent : SecurityScaleErrorEvent
    {
        public string ArticlePlu { get; }

        public SecurityScaleItemHasNonLightWeightsEvent(string articlePlu)
        {
            ArticlePlu = articlePlu;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
