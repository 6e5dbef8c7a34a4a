/*
 * Contract for one weighing state: checks whose result types match IWeighingController's,
 * ConfirmScalesWeight, and a CanActivate/Activate/CanDeactivate/Deactivate lifecycle that takes a
 * WeighingContext. In WeighingControllerState, Activate binds the state to the context's basket
 * and monitor and Deactivate releases them, while checks a state does not override throw
 * WeighingControllerWrongOperationException.
 */
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.UniversalController.Contracts;

namespace SelfCheckout.SecurityScale.UniversalController
{
	public interface IWeighingControllerState
	{
		string Name { get; }
		GuardBasketWeightResult CheckForUnexpectedWeightChange();
		RestoreBasketWeightResult CheckForUnexpectedWeightChangeCleared();
		ExpectedWeightChangeResult CheckForExpectedWeightChange(ExpectedWeightChangeRequest request);
		ClearScaleResult ClearScale();
		AddBasketWeightResult AddWeight(AddBasketWeightRequest request);
		VoidBasketWeightResult VoidWeight(VoidBasketWeightRequest request);
		void ConfirmScalesWeight();
		bool CanActivate(WeighingContext context);
        void Activate(WeighingContext context);
        bool CanDeactivate(WeighingContext context);
		void Deactivate(WeighingContext context);
	}
}
