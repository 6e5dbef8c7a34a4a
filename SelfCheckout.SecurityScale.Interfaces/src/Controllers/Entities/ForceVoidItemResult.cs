/*
 * Result of a forced item void; it adds a detailed status to the base outcome.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class ForceVoidItemResult : OperationResult
	{
		public OperationStatusType Status { get; set; }
	}
}
