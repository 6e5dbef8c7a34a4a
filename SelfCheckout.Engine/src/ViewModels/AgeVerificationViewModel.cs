/*
 * Asks the attendant whether the customer is of age: completes with YES and the answer, or Cancel.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class AgeVerificationViewModel : Screen, IInputScreen<Tuple<BasicOption, bool>>
    {
        public AgeVerificationViewModel(AgeVerificationConfiguration configuration)
        {
            // If the token is already cancelled, Register runs the callback at once, inside this
            // constructor. The property initializer has already run by then, so the callback finds
            // the source.
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<Tuple<BasicOption, bool>> TaskCompletionSource { get; } = new TaskCompletionSource<Tuple<BasicOption, bool>>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public void Adult() => Complete(BasicOption.YES, true);

        /// <summary>
        /// A refusal still completes with YES. Callers must read the bool, not the option, to tell
        /// an adult from a minor.
        /// </summary>
        public void NotAdult() => Complete(BasicOption.YES, false);

        public void Cancel() => Complete(BasicOption.Cancel, false);

        /// <summary>
        /// TrySetResult keeps only the first outcome. A second click, or a cancellation after an
        /// answer, leaves the result unchanged.
        /// </summary>
        private void Complete(BasicOption option, bool isAdult)
        {
            TaskCompletionSource.TrySetResult(Tuple.Create(option, isAdult));
            TryClose();
        }
    }
}
