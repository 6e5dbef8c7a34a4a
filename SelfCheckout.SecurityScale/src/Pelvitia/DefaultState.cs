/*
 * Adds nothing to the base state, so weight checks throw and confirmations accept the offset.
 */
using SelfCheckout.Devices.SecurityScales;

namespace SelfCheckout.SecurityScale.Pelvitia
{
	internal class DefaultState : WeighingControllerState
	{
		public DefaultState(ISecurityScaleDevice securityScaleDevice) : base(securityScaleDevice)
		{
		}
	}
}
