/*
 * Mutable settings for an attendant verification: the permission context, the access right,
 * whether it can be canceled, and display options.
 */
namespace SelfCheckout.Tools.Wpf
{
	public class VerificationDetails
	{
		public PermissionContext Context { get; set; }
		public bool CanCancel { get; set; }
		public string AccessRight { get; set; }
		public bool ShowAwaitingForAttendant { get; set; }
		public string AdditionalMessage { get; set; }
	}
}
