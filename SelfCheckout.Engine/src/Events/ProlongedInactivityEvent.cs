/*
 * Event marking prolonged inactivity. It carries no data and logs nothing extra.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class ProlongedInactivityEvent : IEvent
    {
        public string EventName
        {
            get { return "ProlongedInactivityEvent"; }
        }

        public string AdditionalLogInfo
        {
            get { return string.Empty; }
        }
    }
}
