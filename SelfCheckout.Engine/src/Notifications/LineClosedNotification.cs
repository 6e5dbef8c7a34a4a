/*
 * Notification with no data that signals a closed line; it always logs the fixed text Close Line.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Notifications
{
	public class LineClosedNotification : INotification
	{
		public string NotificationName => nameof(LineClosedNotification);

		public string AdditionalLogInfo => $"Close Line";
	}
}
