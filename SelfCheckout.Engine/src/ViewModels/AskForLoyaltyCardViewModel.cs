/*
 * Asks the customer whether to give a loyalty card: true to scan one, false to go on without.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class AskForLoyaltyCardViewModel : Screen, IInputScreen<bool>
    {
        public AskForLoyaltyCardViewModel(AskForLoyaltyCardConfiguration configuration)
        {
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public void Yes()
        {
            TaskCompletionSource.TrySetResult(true);
            TryClose();
        }

        public void No()
        {
            TaskCompletionSource.TrySetResult(false);
            TryClose();
        }
    }
}
