/*
 * Adapts a delegate to INotificationHandler for a chosen notification type. Each handled
 * notification is forwarded unchanged to the delegate given at construction, so a class can react
 * to several notification types without implementing the interface itself.
 */
using System;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class CustomizableNotificationHandler : INotificationHandler
    {
        private readonly Action<INotification> handleNotification;

        public CustomizableNotificationHandler(Type notificationType, Action<INotification> handleNotification)
        {
            this.handleNotification = handleNotification;
            NotificationType = notificationType;
        }

        public void Handle(INotification notificationToHandle)
        {
            handleNotification(notificationToHandle);
        }

        public Type NotificationType { get; }
    }
}
