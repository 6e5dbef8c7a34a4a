/*
 * Holds a fixed header text for a selection list, set once at construction.
 */
namespace SelfCheckout.Engine.ViewModels
{
    public class ListSelectionHeaderViewModel : SelectionHeaderViewModel
    {
        public ListSelectionHeaderViewModel(string text)
        {
            Content = text;
        }

        public string Content { get; }
    }
}
