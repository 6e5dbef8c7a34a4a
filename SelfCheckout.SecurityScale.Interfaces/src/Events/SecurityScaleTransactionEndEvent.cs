/*
 * Marker event for the end of a transaction; it only dispatches to its visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleTransactionEndEvent : SecurityScaleEvent
	{
		public override void Accept(ISecurityScaleEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
