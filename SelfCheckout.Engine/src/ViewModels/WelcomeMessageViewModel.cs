/*
 * Shows the welcome message configured for a new transaction until the customer goes on.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// The caller awaits TaskCompletionSource.Task. Continue ends it with true, Cancel ends it with
    /// false, and cancelling the configuration's token cancels it. Because every path uses a
    /// Try-method, the first outcome wins.
    /// </summary>
    public class WelcomeMessageViewModel : Screen, IInputScreen<bool>
    {
        public WelcomeMessageViewModel(WelcomeMessageConfiguration configuration)
        {
            WelcomeMessage = configuration.WelcomeMessage;
            // An already-canceled token runs this callback immediately, so the task is canceled
            // from the start.
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public ShowWelcomeMessage WelcomeMessage { get; }

        public void Continue()
        {
            TaskCompletionSource.TrySetResult(true);
            TryClose();
        }

        public void Cancel()
        {
            TaskCompletionSource.TrySetResult(false);
            TryClose();
        }
    }
}
