/*
 * Defines a product-tree event that carries a settable string Id, set by the constructor; Accept
 * makes no call on the visitor.
 */
using SelfCheckout.Engine.Services;
namespace SelfCheckout.Engine.ProductTrees
{
    public class ProductTreeSuggestionsReceivedEvent : ProductTreeEvent
    {
        public string Id { get; set; }
        public ProductTreeSuggestionsReceivedEvent(string id)
        {
            Id = id;
        }

        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
        }
    }
}
