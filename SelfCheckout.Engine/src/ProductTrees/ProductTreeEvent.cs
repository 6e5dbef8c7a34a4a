/*
 * Events of the product tree browser, written to the self-checkout event log.
 */
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.Services;

namespace SelfCheckout.Engine.ProductTrees
{
    /// <summary>
    /// Base type of the product tree browser's events; each subclass below only adds its data and
    /// its Accept.
    /// </summary>
    public abstract class ProductTreeEvent : SelfCheckoutEvent
    {
    }

    /// <summary>
    /// Raised when a product is picked in the tree browser, carrying that product and the
    /// SelectionSource passed in.
    /// </summary>
    public class ProductTreeItemSelectedEvent : ProductTreeEvent
    {
        public Product Product { get; }

        public SelectionSource Source { get; }

        public ProductTreeItemSelectedEvent(Product product, SelectionSource source)
        {
            Product = product;
            Source = source;
        }

        /// <summary>
        /// Double dispatch: the Visit overload for this exact type runs, so each event type reaches
        /// its own handler.
        /// </summary>
        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    /// <summary>
    /// Carries no data; only the type tells opening the browser apart from closing it.
    /// </summary>
    public class OpenProductTreeBrowserEvent : ProductTreeEvent
    {
        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class CloseProductTreeBrowserEvent : ProductTreeEvent
    {
        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class ProductTreeSuggestionsClearedEvent : ProductTreeEvent
    {
        public override void Accept(ISelfCheckoutEventVisitor visitor)
        {
        }
    }
}
