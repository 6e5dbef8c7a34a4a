/*
 * Forwards messages to the onError callback, collapsing consecutive duplicates into a single count
 * line.
 */
namespace SelfCheckout.Tools.ErrorHandlers
{
    using System;

    public class RepetitionActionSink
    {
        private readonly Action<string> onError;
        private string lastMessage;
        private int lastMessageCount;

        public RepetitionActionSink(Action<string> onError)
        {
            this.onError = onError;
        }

        public void Execute(string message)
        {
            if (this.NewMessage(message))
            {
                // Example: A, A, A, B reports A, then "2 x A", then B. Repeats that are still
                // pending are reported only when a different message arrives.
                if (this.lastMessageCount > 1)
                {
                    this.onError(
                        $"{this.lastMessageCount - 1} x {this.lastMessage}");
                }

                this.onError(message);

                this.lastMessageCount = 1;
                this.lastMessage = message;
                return;
            }

            this.lastMessageCount++;
        }

        private bool NewMessage(string message)
        {
            // Uses ordinal string comparison, and on the first call it compares against null.
            return message != this.lastMessage;
        }
    }
}
