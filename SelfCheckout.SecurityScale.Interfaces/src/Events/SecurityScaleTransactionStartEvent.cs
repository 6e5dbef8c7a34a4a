/*
 * Marker event for the start of a transaction; it only dispatches to its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleTransactionStartEvent : SecurityScaleEvent
	{
		public override void Accept(ISecurityScaleEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
