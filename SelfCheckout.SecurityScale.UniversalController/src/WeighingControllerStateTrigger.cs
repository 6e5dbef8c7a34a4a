/*
 * Lists seven trigger values: five operation triggers plus StartTransaction and EndTransaction.
 */
namespace SelfCheckout.SecurityScale.UniversalController
{
	internal enum WeighingControllerStateTrigger
	{
		Monitor,
		Restore,
		Clear,
		AddToBasket,
		RemoveFromBasket,
		StartTransaction,
		EndTransaction
	}
}
