/*
 * Internal class holding only an empty constructor; it has no state or behavior.
 */
namespace SelfCheckout.SecurityScale.UniversalController
{
	internal class WeightStabilizationService
	{
		public WeightStabilizationService()
		{
		}
	}
}
