/*
 * Event asking for a transformation to an invoice. It carries no data.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    internal class TransformToInvoiceEvent : IEvent
    {
        public string EventName
        {
            get { return "TransformToInvoiceEvent"; }
        }

        public string AdditionalLogInfo
        {
            get { return string.Empty; }
        }
    }
}
