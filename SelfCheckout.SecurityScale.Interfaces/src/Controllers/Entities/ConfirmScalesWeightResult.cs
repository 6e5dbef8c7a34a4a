/*
 * Result of confirming the scale weight; it carries only the base outcome and errors.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class ConfirmScalesWeightResult : OperationResult
	{
	}
}
