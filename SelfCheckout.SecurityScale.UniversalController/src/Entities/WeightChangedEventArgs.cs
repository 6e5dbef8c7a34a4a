/*
 * Holds one weight reading, as delivered to a state's HandleWeightChange.
 */
namespace SelfCheckout.SecurityScale.UniversalController.Entities
{
	public class WeightChangedEventArgs
	{
		public int CurrentWeight { get; }

		public WeightChangedEventArgs(int currentWeight)
		{
			CurrentWeight = currentWeight;
		}

	}
}
