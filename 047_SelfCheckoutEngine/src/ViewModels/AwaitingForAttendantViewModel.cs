/*
 * Shown while the customer waits for the attendant: completes true when the attendant takes over
 * (Navigate, e.g. on the attendant barcode, or its wait is cancelled) and false on Back.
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
            // Cancelled when the attendant arrives (or the dialog waiting for them is cancelled): the
            // waiting is over, and whoever waits reads which from its own state.
            configuration.CancellationToken.Register(() =>
            {
                TaskCompletionSource.TrySetResult(true);
                TryClose();
            });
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
