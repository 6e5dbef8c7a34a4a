/*
 * Event asking for a text message to be shown to the customer. The message text is also logged.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class ShowCustomerMessageRequestedEvent : IEvent
    {
        public ShowCustomerMessageRequestedEvent(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }

        public string EventName
        {
            get
            {
                return "ShowCustomerMessageRequestedEvent";
            }
        }

        public string AdditionalLogInfo
        {
            get
            {
                return string.Format("Message: {0}", Message);
            }
        }
    }
}
