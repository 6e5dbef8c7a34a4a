using System;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
	/// <summary>
	/// This is the data structure which represents configurable bahavior parameters for "Void basket weight" behavior.
	/// </summary>
	public sealed class VoidBasketWeightBehaviorConfiguration
	{
		public int WeighingEqualityAcceptableDistance { get; set; }

		public VoidBasketWeightBehaviorConfiguration()
		{
			WeighingEqualityAcceptableDistance = 10;
		}
	}
}
