/*
 * Visitor over self-checkout events with one Visit overload per event type: tree item selected,
 * browser opened or closed, alert, and transaction open, void or close.
 */
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.ProductTrees;

namespace SelfCheckout.Engine.Services
{
    public interface ISelfCheckoutEventVisitor
    {
        void Visit(ProductTreeItemSelectedEvent e);

        void Visit(OpenProductTreeBrowserEvent e);

        void Visit(CloseProductTreeBrowserEvent e);

        void Visit(AlertEvent e);

        void Visit(OpenTransactionEvent e);

        void Visit(VoidTransactionEvent e);

        void Visit(CloseTransactionEvent e);
    }
}
