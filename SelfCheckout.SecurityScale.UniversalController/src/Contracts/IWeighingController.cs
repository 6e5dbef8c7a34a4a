/*
 * Declares the weighing controller's public surface: transaction start and end, scale and basket
 * weight reads, soft zero, interruption of a pending operation, and one check per behavior whose
 * result types match IWeighingControllerState, plus three AcceptWeight overloads for added or
 * removed items.
 */
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
	public interface IWeighingController
	{
		SecurityScaleDeviceSettings Settings { get; }
		void StartTransaction();
		int GetScalesWeight();
		void InterruptPendingOperation();
		SoftZeroResult SoftZero();
		void EndTransaction();
		GuardBasketWeightResult CheckForUnexpectedWeightChange();
		RestoreBasketWeightResult CheckForUnexpectedWeightChangeCleared();
		ExpectedWeightChangeResult CheckForExpectedWeightChange(ExpectedWeightChangeRequest request);
		ClearScaleResult ClearScale();
		AddBasketWeightResult AddWeight(AddBasketWeightRequest request);
		VoidBasketWeightResult VoidWeight(VoidBasketWeightRequest request);
		int GetBasketWeight();
		void ConfirmCurrentBagScaleWeightOffset();
		/// <summary>
		/// This overload takes an explicit weight and a nullable light-item flag along with the add
		/// request.
		/// </summary>
		void AcceptWeight(SignalItemAddRequest addRequest, bool? isLocalLightItem, int weight);
		void AcceptWeight(SignalItemAddRequest addRequest);
		void AcceptWeight(Interfaces.Entities.SignalItemRemovalRequest removalRequest);
		void ForceVoidItem(string removedItemPlu, int removedItemQuantity);
	}
}
