/*
 * Holds one scale error code, delivered to a state's HandleScaleError when the code changes.
 */
using CashRegister.Base.Interfaces;

namespace SelfCheckout.SecurityScale.UniversalController.Entities
{
	public class ScaleErrorEventArgs
	{
		public ScaleErrorCode Error { get; }

		public ScaleErrorEventArgs(ScaleErrorCode error)
		{
			Error = error;
		}
	}
}
