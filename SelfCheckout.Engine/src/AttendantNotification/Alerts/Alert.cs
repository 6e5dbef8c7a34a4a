/*
 * Immutable alert record: its type, message and time are set once by the constructor and only read
 * afterwards.
 */
using System;
using SelfCheckout.Engine.Events;

namespace SelfCheckout.Engine.AttendantNotification.Alerts
{
	public class Alert
	{
		public string Type { get; }
		public string Message { get; }
		public DateTime Time { get; }

		public Alert(string type, string message, DateTime time)
		{
			this.Type = type;
			this.Message = message;
			this.Time = time;
		}
	}
}
