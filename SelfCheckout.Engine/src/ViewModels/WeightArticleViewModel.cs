/*
 * Asks the customer to put a weighed article without a unit price on the scale: true when
 * weighed, false when given up.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class WeightArticleViewModel : Screen, IInputScreen<bool>
    {
        public WeightArticleViewModel(WeightArticleConfiguration configuration)
        {
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public void Weighed()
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
