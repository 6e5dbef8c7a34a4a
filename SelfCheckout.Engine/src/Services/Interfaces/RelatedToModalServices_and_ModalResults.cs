/*
 * Confirmation dialog button styles and their two outcomes.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
	public enum ConfirmType
	{
		OkCancel,
		YesNo
	}

	public enum ConfirmResult
	{
		Confirmed,
		Rejected
	}
}
