/*
 * Declares string constants naming attendant alert kinds; as const fields they are copied into
 * referencing assemblies at compile time, so changing a value needs their recompilation.
 */
using SelfCheckout.Engine.Events;


namespace SelfCheckout.Engine.AttendantNotification.Alerts
{
	public class AttendantAlertRepository
	{
		public const string AssistanceRequested = "AssistanceRequested";
		public const string AgeVerificationRequired = "AgeVerificationRequired";
		public const string VisualVerificationRequired = "VisualVerificationRequired";
		public const string PaperEnding = "PaperEnding";
		public const string MessageAwaiting = "MessageAwaiting";
	}
}
