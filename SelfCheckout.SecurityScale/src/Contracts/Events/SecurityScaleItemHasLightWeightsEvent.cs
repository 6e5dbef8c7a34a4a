/*
 * Error event that names only an article PLU. It derives from SecurityScaleErrorEvent, not from
 * the item-manipulating base, even though both carry ArticlePlu.
 */
namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemHasLightWeightsEvent : SecurityScaleErrorEvent
    {
        public string ArticlePlu { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemHasLightWeightsEvent(string articlePlu)
        {
            ArticlePlu = articlePlu;
        }
    }
}
