/*
 * Notification of an attendant action with an optional message. Its log text is kept on one line
 * and joins the action and the message.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Notifications
{
	public class AttendantActionNotification : INotification
	{
		public AttendantActionNotification(AttendantAction attendantAction = AttendantAction.Other, string message = null)
		{
			AttendantAction = attendantAction;
			Message = message;
		}

		public AttendantAction AttendantAction { get; set; }

		public string Message { get; set; }

		/// <summary>
		/// Taken from the runtime type, so a subclass reports its own class name.
		/// </summary>
		public string NotificationName => GetType().Name;

		public string AdditionalLogInfo
		{
			get
			{
				// Newlines are stripped and ends trimmed so the log entry stays on one line.
				var log = $"{AttendantAction}".Replace("\n", "").Trim();
				
				// The message is added only when it has visible text. For example, the default
				// action plus "Call staff" logs Other:Call staff, and a blank message logs just
				// Other.
				if (!string.IsNullOrWhiteSpace(Message))
				{
					log += (":" + Message.Replace("\n", "").Trim());
				}
				
				return log;
			}
		}
	}
}
