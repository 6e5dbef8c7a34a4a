/*
 * Result of zeroing the weight; it adds a detailed status to the base outcome.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class ZeroWeightResult : OperationResult
	{
		public OperationStatusType Status { get; set; }
	}
}
