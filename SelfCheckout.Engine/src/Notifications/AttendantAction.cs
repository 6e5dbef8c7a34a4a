/*
 * Kinds of attendant action; Other comes first, so it is the default zero value.
 */
namespace SelfCheckout.Engine.Notifications
{
	public enum AttendantAction
	{
		Other,
		Login,
		Logout,
		Verification,
		Message,
		Command,
		Notification
	}
}
