/*
 * Result of an expected weight change: a detailed status together with an original weight and a
 * current weight.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class ExpectedWeightChangeResult : OperationResult
	{
		public OperationStatusType Status { get; set; }

		public int OriginalWeight { get; set; }
		public int Weight { get; set; }
	}
}
