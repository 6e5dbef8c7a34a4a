/*
 * When the scan invitation shows; Never is the default zero value.
 */
namespace SelfCheckout.Engine.ViewModels
{
	public enum ShowScanItemInvitation
	{
		Never,
		BeforeFirstItem,
		Always
	}
}
