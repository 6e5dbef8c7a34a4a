/*
 * Error event that names only an article PLU. Its shape matches the light-weights event, and only
 * the concrete type decides which visitor overload runs.
 */
namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemHasNonLightWeightsEvent : SecurityScaleErrorEvent
    {
        public string ArticlePlu { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemHasNonLightWeightsEvent(string articlePlu)
        {
            ArticlePlu = articlePlu;
        }
    }
}
