/*
 * Result of a plain weight read: the overload level, StayToOverload and the weight, with no
 * detailed status.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
  public class ReadWeightResult : OperationResult
  {
	  public ScalesOverloadStatus OverloadStatus { get; set; }
	  public int StayToOverload { get; set; }
	  public int Weight { get; set; }
  }
}
