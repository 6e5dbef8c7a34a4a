/*
 * Whether selecting an item only highlights it, or highlights it and then needs confirmation.
 */
namespace SelfCheckout.Engine.ViewModels
{
    public enum SelectionMode
    {
        HighlightOnly = 0,
        HighlightAndConfirm = 1
    }
}
