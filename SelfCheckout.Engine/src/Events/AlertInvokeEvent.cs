/*
 * Event that raises the alert named by Type.
 */
namespace SelfCheckout.Engine.Events
{
    public class AlertInvokeEvent : AlertEvent
    {
        public AlertInvokeEvent(string type)
            : base(type)
        {
        }
    }
}
