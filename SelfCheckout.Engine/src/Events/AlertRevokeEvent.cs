/*
 * Event that withdraws the alert named by Type.
 */
namespace SelfCheckout.Engine.Events
{
    public class AlertRevokeEvent : AlertEvent
    {
        public AlertRevokeEvent(string type)
            : base(type)
        {
        }
    }
}
