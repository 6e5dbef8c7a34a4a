/*
 * Registers event handlers: permanent ones through AddEventHandler, which has no removal
 * counterpart, temporary ones that can be unregistered, and notification handlers with register
 * and unregister.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IEventService
    {
        void AddEventHandler(IEventHandler messageHandler);

        void RegisterTemporaryEventHandler(IEventHandler eventHandler);

        void UnregisterTemporaryEventHandler(IEventHandler eventHandler);

        void RegisterNotificationHandler(INotificationHandler notificationHandler);

        void UnregisterNotificationHandler(INotificationHandler notificationHandler);
    }
}
