/*
 * State for when no weighing operation is running: all hooks and handlers are empty and no check
 * is overridden, so every check throws WeighingControllerWrongOperationException.
 */
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
	public class IdleState: WeighingControllerState
	{
		protected override void OnActivate()
		{
		}

		protected override void OnDeactivate()
		{
		}

		protected override void HandleWeightChange(WeightChangedEventArgs args)
		{
		}

		protected override void HandleScaleError(ScaleErrorEventArgs args)
		{
		}
	}
}
