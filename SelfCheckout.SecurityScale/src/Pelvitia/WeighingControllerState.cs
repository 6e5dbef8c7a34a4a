/*
 * Base for the controller states, holding the shared scale device. Derived states override only
 * the operations they support. A state that doesn't override CheckForNewWeight throws
 * WeighingControllerWrongOperationException there.
 */
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Pelvitia
{
	internal abstract class WeighingControllerState : IWeighingControllerState
	{
		protected readonly ISecurityScaleDevice SecurityScaleDevice;

		public string Name
		{
			// The runtime class name, e.g. "CheckItemState", not the base name.
			get { return GetType().Name; }
		}

		protected WeighingControllerState(ISecurityScaleDevice securityScaleDevice)
		{
			SecurityScaleDevice = securityScaleDevice;
		}

		public virtual NewWeightResult CheckForNewWeight(ISecurityScaleBasket basket, SignalItemAddRequest addRequest, int itemWeight)
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual ConfirmScalesWeightResult ConfirmScalesWeight()
		{
			// By default confirmation always accepts the current bag-scale offset and reports
			// success.
			SecurityScaleDevice.ConfirmCurrentBagScaleWeightOffset();
			return new ConfirmScalesWeightResult { OperationState = OperationResult.OperationStateType.OperationSuccessful };
		}
	}
}
