/*
 * Whether the call-attendant button is shown; Visible comes first, so it is the default zero
 * value.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
	public enum CallAttendantButtonVisibility
	{
		CallAttendantButtonVisible,
		CallAttendantButtonHidden
	}
}
