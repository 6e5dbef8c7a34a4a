/*
 * Marker event for reconciled weight; it only dispatches to its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleWeightReconciledEvent : SecurityScaleEvent
	{

		public override void Accept(ISecurityScaleEventVisitor visitor)
		{ 
			visitor.Visit(this);
		}
	}
}
