/*
 * Event carrying a payment status text to display. The status is also logged.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class ShowPaymentStatusEvent : IEvent
    {
        public ShowPaymentStatusEvent(string paymentStatus)
        {
            PaymentStatus = paymentStatus;
        }

        public string PaymentStatus { get; private set; }

        public string EventName
        {
            get
            {
                return "ShowPaymentStatusEvent";
            }
        }

        public string AdditionalLogInfo
        {
            get
            {
                return string.Format("PaymentStatus: {0}", PaymentStatus);
            }
        }
    }
}
