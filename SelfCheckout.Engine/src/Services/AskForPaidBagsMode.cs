/*
 * When to ask about paid bags; Disabled is explicitly zero, the default.
 */
namespace SelfCheckout.Engine.Services
{
	public enum AskForPaidBagsMode
	{
		Disabled = 0,
		OnStartReceipt,
		OnStartPaymentIfNoBagOnReceipt,
		OnReceipt
	}
}
