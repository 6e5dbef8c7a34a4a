namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
	/// <summary>
	/// This is the data structure which represents configurable bahavior parameters for "Restore basket weight" behavior.
	/// </summary>
	public sealed class RestoreBasketWeightBehaviorConfiguration
	{
		public int WeighingEqualityAcceptableDistance { get; set; }

		public RestoreBasketWeightBehaviorConfiguration()
		{
			WeighingEqualityAcceptableDistance = 10;
		}
	}
}
