/*
 * Outcome of a user input step: a result type plus data that may be null or default.
 */
using Core.Types;

namespace SelfCheckout.Base.Interfaces.Interactions.Entities
{
    public enum InputResultType
    {
        Ok,
        Cancel,
        /// <summary>
        /// Completed and Proceed share Ok's value and Cancelled shares Cancel's, so switch cases on
        /// an alias and its base value would collide.
        /// </summary>
        Completed = Ok,
        Proceed = Ok,
        Cancelled = Cancel
    }

    public class InputResult<T>
    {
        public InputResultType Result { get; }

        [CanBeNull]
        public T Data { get; }

        public InputResult(InputResultType result, [CanBeNull] T data)
        {
            Result = result;
            Data = data;
        }
    }
}
