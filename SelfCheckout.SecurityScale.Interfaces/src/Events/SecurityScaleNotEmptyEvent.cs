/*
 * Marker event for a non-empty scale; it only dispatches to its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleNotEmptyEvent : SecurityScaleEvent
	{
		public override void Accept(ISecurityScaleEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
