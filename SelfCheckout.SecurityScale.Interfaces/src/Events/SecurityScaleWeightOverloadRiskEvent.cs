/*
 * Overload-risk event; it carries WeightToOverload, fixed at construction, and dispatches to its
 * visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleWeightOverloadRiskEvent : SecurityScaleEvent
	{
		public int WeightToOverload { get; }

		public override void Accept(ISecurityScaleEventVisitor visitor)
		{
			visitor.Visit(this);
		}


		public SecurityScaleWeightOverloadRiskEvent(int weightToOverload)
		{
			WeightToOverload = weightToOverload;
		}
	}
}
