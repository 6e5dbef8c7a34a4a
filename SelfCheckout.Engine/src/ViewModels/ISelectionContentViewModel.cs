/*
 * Selection content with summary text, free-form extra data and a display callback.
 */
namespace SelfCheckout.Engine.ViewModels
{
	public interface ISelectionContentViewModel
	{
		string ContentSummary { get; }
		object AdditionalData { get; set; }

		void OnDisplayed();
	}
}
