/*
 * Shown while the customer waits for the attendant: completes true when the attendant takes over
 * (Navigate, e.g. on the attendant barcode) and false on Back.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class AwaitingForAttendantViewModel : Screen, IInputScreen<bool>
    {
        private readonly INavigationService navigationService;

        public AwaitingForAttendantViewModel(AwaitingForAttendantConfiguration configuration, INavigationService navigationService)
        {
            this.navigationService = navigationService;
            Message = configuration.AdditionalMessage;
            BackOnly = configuration.BackOnly;
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public bool BackOnly { get; }

        public void Navigate(string namedScreen)
        {
            TaskCompletionSource.TrySetResult(true);
            navigationService.NavigateTo(namedScreen);
        }

        public void Back()
        {
            TaskCompletionSource.TrySetResult(false);
            TryClose();
        }
    }
}
