/*
 * Notification contract exposing a name and extra text for logging.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public interface INotification
   {
      string NotificationName { get; }

      string AdditionalLogInfo { get; }
   }
}
