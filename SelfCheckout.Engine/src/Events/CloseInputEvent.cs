/*
 * Event asking for an open input prompt to be closed. Handle only sets the Handled flag.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class CloseInputEvent : IEvent
    {
        public void Handle()
        {
            Handled = true;
        }

        public bool Handled { get; private set; }

        public string EventName
        {
            get
            {
                return "CloseInputEvent";
            }
        }

        public string AdditionalLogInfo
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
