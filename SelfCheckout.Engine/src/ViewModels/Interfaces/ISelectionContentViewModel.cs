/*
 * One selectable item: summary text, free-form additional data, and whether it can be selected.
 */
namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface ISelectionContentViewModel
    {
        string ContentSummary { get; }

        object AdditionalData { get; set; }

        bool CanSelect { get; }
    }
}
