/*
 * Result of ending a transaction; it adds nothing to the base outcome and errors.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class EndTransactionResult : OperationResult
	{
	}
}
