/*
 * Whether a product was chosen regularly or from suggestions; Regular is the default.
 */
namespace SelfCheckout.Engine.ProductTrees
{
    public enum SelectionSource
    {
        Regular = 0,
        Suggestions = 1
    }
}
