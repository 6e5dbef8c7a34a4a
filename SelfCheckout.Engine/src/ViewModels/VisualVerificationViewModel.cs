/*
 * Asks the attendant to check the listed items: true when confirmed, false when refused.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Resources;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// The caller awaits TaskCompletionSource.Task. Confirm ends it with true, Reject ends it with
    /// false, and cancelling the configuration's token cancels it. All three paths use Try-methods,
    /// so the first one wins and later ones are ignored without throwing.
    /// </summary>
    public class VisualVerificationViewModel : Screen, IInputScreen<bool>
    {
        public VisualVerificationViewModel(VisualVerificationConfiguration configuration)
        {
            MultiLangMessage = configuration.Message;
            VerificationList = configuration.VerificationList;
            // The property initializer has already created the TaskCompletionSource, so it exists
            // when this runs. If the token is already canceled, Register runs the callback at once
            // and the task starts out canceled.
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public IMultiLangString MultiLangMessage { get; }

        public string VerificationList { get; }

        public void Confirm()
        {
            TaskCompletionSource.TrySetResult(true);
            TryClose();
        }

        public void Reject()
        {
            TaskCompletionSource.TrySetResult(false);
            TryClose();
        }
    }
}
