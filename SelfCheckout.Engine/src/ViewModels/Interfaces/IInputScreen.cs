/*
 * Screen that returns typed input through a TaskCompletionSource, along with a message text and a
 * localization key.
 */
using System.Threading.Tasks;
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface IInputScreen<T> : IScreen
    {
        TaskCompletionSource<T> TaskCompletionSource { get; }

        string Message { get; set; }

        string LocalizationKey { get; set; }
    }
}
