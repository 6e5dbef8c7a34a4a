namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
	/// <summary>
	/// This is the data structure which represents configurable bahavior parameters for "Guard busket weight" behavior.
	/// </summary>
	public sealed class GuardBasketWeightBehaviorConfiguration
	{
		public int WeighingEqualityAcceptableDistance { get; set; }

		public GuardBasketWeightBehaviorConfiguration()
		{
			WeighingEqualityAcceptableDistance = 10;
		}
	}
}
