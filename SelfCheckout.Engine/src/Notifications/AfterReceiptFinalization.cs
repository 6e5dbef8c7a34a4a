/*
 * Notification that a receipt ended, either canceled or closed. The chosen value is kept private
 * and shows up only in the log text.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Notifications
{
	public class AfterReceiptFinalization : INotification
	{
		public enum ReceiptFinalization
		{
			Canceled,
			Closed
		}

		private readonly ReceiptFinalization finalization;

		public AfterReceiptFinalization(ReceiptFinalization finalization)
		{
			this.finalization = finalization;
		}

		public string NotificationName => nameof(AfterReceiptFinalization);

		/// <summary>
		/// Logs the enum member name, for example Closed.
		/// </summary>
		public string AdditionalLogInfo => $"{finalization}";
	}
}
