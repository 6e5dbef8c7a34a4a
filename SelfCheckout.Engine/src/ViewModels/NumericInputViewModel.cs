/*
 * Text input page (digits on the numeric keyboard): completes with Ok and the text typed, or with
 * Cancel and an empty text.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class NumericInputViewModel : Screen, IInputScreen<Tuple<BasicOption?, string>>
    {
        public NumericInputViewModel(NumericInputConfiguration configuration)
        {
            Message = configuration.Message;
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<Tuple<BasicOption?, string>> TaskCompletionSource { get; } = new TaskCompletionSource<Tuple<BasicOption?, string>>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public string TextValue { get; set; }

        public void Accept()
        {
            TaskCompletionSource.TrySetResult(Tuple.Create<BasicOption?, string>(BasicOption.Ok, TextValue ?? string.Empty));
            TryClose();
        }

        public void Cancel()
        {
            TaskCompletionSource.TrySetResult(Tuple.Create<BasicOption?, string>(BasicOption.Cancel, string.Empty));
            TryClose();
        }
    }

    /// <summary>
    /// The same input with the full keyboard.
    /// </summary>
    public class AlphaNumericInputViewModel : NumericInputViewModel
    {
        public AlphaNumericInputViewModel(NumericInputConfiguration configuration) : base(configuration)
        {
        }
    }
}
