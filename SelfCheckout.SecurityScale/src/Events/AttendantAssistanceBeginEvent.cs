/*
 * Event that carries a message for attendant assistance. Its log text is always the fixed security
 * scale error text, whatever the message says.
 */
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.SecurityScale.Events 
{
    internal class AttendantAssistanceBeginEvent : IEvent
    {
        public AttendantAssistanceBeginEvent(string message)
        {
            Message = message;
        }

        public string Message { get; }

        public string EventName => "AttendantAssistanceBeginEvent";

        public string AdditionalLogInfo => "Security Scale Error";
    }
}
