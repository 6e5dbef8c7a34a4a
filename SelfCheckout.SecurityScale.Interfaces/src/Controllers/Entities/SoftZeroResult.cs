/*
 * Result of a soft zero; it carries only the base outcome and errors.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class SoftZeroResult : OperationResult
	{
	}
}
