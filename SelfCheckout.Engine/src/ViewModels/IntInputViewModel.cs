/*
 * Number input page: shows a message, takes the typed digits (up to MaxTextLength) and completes
 * with the number, or is cancelled.
 */
using System.Globalization;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget(PageNames.IntInput)]
    public class IntInputViewModel : Screen, IInputScreen<int>
    {
        /// <summary>
        /// Try* calls are used so that whichever of DoInput or CancelInput runs first decides the
        /// outcome, and later calls change nothing.
        /// </summary>
        public TaskCompletionSource<int> TaskCompletionSource { get; } = new TaskCompletionSource<int>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public InputValueType ValueType { get; set; }

        public object Context { get; set; }

        public string TextValue { get; set; }

        public int MaxTextLength { get; set; }

        public int MaxValue { get; set; }

        public void DoInput()
        {
            // Parses with the invariant culture and NumberStyles.Integer, which allows surrounding
            // whitespace and a leading sign but no group separators. For example, " -42 " gives
            // -42, while "1,000" and "2147483648" (which overflows int) both fail.
            if (int.TryParse(TextValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
            {
                TaskCompletionSource.TrySetResult(value);
            }
            else
            {
                // An empty, null or unparsable text faults the task with a FormatException that
                // carries the text, so an awaiting caller gets an exception instead of a number.
                TaskCompletionSource.TrySetException(new System.FormatException(TextValue));
            }
            TryClose();
        }

        public void CancelInput()
        {
            // An await on a cancelled task throws TaskCanceledException. The screen closes in this
            // case too.
            TaskCompletionSource.TrySetCanceled();
            TryClose();
        }
    }
}
