/*
 * Result of an unexpected weight change check. It uses its own status enum, which tells a removal
 * from an addition, and reports the size of the change in DeltaWeight.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class UnexpectedWeightChangeResult : OperationResult
	{
		public enum UnexpectedWeightChangeStatus
		{
			Unknown = 0,
			GeneralError = 0x0001,
			UnexpectedRemove = 0x0002,
			UnexpectedAdd = 0x0004,
			Success = 0x0008
		}

		public UnexpectedWeightChangeStatus Status { get; set; }
		public int DeltaWeight { get; set; }
	}
}
