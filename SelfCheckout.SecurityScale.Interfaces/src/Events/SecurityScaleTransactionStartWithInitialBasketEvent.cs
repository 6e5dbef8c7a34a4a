/*
 * Marker event for a transaction started with an initial basket; it dispatches to its own visitor
 * overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class SecurityScaleTransactionStartWithInitialBasketEvent : SecurityScaleEvent
	{
		public override void Accept(ISecurityScaleEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
