/*
 * Carries the cash register number that is posted as JSON to the detection server.
 */
namespace SelfCheckout.SecurityCamera
{
	public class CustomerDetectionRequest
	{
		public string CashRegisterNumber { get; set; }
	}
}
