/*
 * Result of taring the scale; it adds a single weight value to the base outcome.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class TareResult : OperationResult
	{
    public int Weight { get; set; }
	}
}
