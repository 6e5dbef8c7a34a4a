/*
 * Result of interrupting an operation; it carries only the base outcome and errors.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class InterruptOperationResult : OperationResult
	{
	}
}
