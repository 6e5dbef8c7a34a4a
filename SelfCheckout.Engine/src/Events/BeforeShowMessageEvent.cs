/*
 * Event raised before a cash register message is shown, letting a handler answer it instead.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class BeforeShowMessageEvent : IEvent
    {
        public BeforeShowMessageEvent(PosMessage message)
        {
            Message = message;
            // Created here so that the completion source exists before any handler or waiter sees
            // the event.
            Awaiter = new TaskCompletionSource<bool>();
        }

        /// <summary>
        /// Records the chosen option and marks the event handled. It does not complete Awaiter.
        /// </summary>
        public void Handle(BasicOption? result)
        {
            Handled = true;
            Result = result;
        }

        public PosMessage Message { get; private set; }

        public bool Handled { get; private set; }

        public BasicOption? Result { get; private set; }

        public TaskCompletionSource<bool> Awaiter { get; private set; }

        public string EventName
        {
            get
            {
                return "BeforeShowMessageEvent";
            }
        }

        public string AdditionalLogInfo
        {
            get
            {
                // Message must be non-null, or building the log text throws.
                return string.Format("Message: {0}", Message.Message);
            }
        }
    }
}
