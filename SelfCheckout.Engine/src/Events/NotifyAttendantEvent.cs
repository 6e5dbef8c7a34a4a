/*
 * Carries the reason an attendant should be notified. Unlike BlockingEvent it has no completion
 * task, so nothing can await its handling, and its log text shows only the reason.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;


namespace SelfCheckout.Engine.Events
{
    public class NotifyAttendantEvent : IEvent
    {
        public NotifyAttendantEvent(AttendantNotificationReason notificationReason)
        {
            NotificationReason = notificationReason;
        }

        public AttendantNotificationReason NotificationReason { get; private set; }

        public string EventName => "NotifyAttendantEvent";

        public string AdditionalLogInfo => $"NotificationType: {NotificationReason}";
    }
}
