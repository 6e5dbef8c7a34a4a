/*
 * Result of a new weight reading: a detailed status, the overload level, StayToOverload, the
 * weight and DeltaWeight.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class NewWeightResult : OperationResult
	{
		public OperationStatusType Status { get; set; }

		public ScalesOverloadStatus OverloadStatus { get; set; }
		public int StayToOverload { get; set; }
		public int Weight { get; set; }
		public int DeltaWeight { get; set; }
	}
}
