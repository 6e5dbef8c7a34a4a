/*
 * Result of starting a transaction; it carries only the base outcome and errors.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class StartTransactionResult : OperationResult
	{
	}
}
