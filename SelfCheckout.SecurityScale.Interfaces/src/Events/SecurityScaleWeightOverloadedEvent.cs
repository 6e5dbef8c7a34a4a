/*
 * Marker event for an overloaded scale; it only dispatches to its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleWeightOverloadedEvent : SecurityScaleEvent
	{

		public override void Accept(ISecurityScaleEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
