namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
	/// <summary>
	/// This is the data structure which represents configurable bahavior parameters for "Clear scale" behavior.
	/// </summary>
	public sealed class ClearScaleBehaviorConfiguration
	{
		public int WeighingEqualityAcceptableDistance { get; set; }

		public ClearScaleBehaviorConfiguration()
		{
			WeighingEqualityAcceptableDistance = 10;
		}
	}
}
