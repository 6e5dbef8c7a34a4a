/*
 * The goodbye screen shown after the receipt is paid, with the farewell text.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class FarewellViewModel : Screen
    {
        public FarewellViewModel(IResourceProvider resourceProvider)
        {
            Message = resourceProvider.GetFarewellResource();
        }

        public string Message { get; }
    }
}
