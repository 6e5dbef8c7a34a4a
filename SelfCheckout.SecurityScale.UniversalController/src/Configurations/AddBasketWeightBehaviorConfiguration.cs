namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
	/// <summary>
	/// This is the data structure which represents configurable bahavior parameters for "Add basket weight" behavior.
	/// </summary>
	public sealed class AddBasketWeightBehaviorConfiguration
	{
		public int WeighingEqualityAcceptableDistance { get; set; }

		public AddBasketWeightBehaviorConfiguration()
		{
			WeighingEqualityAcceptableDistance = 10;
		}
	}
}
