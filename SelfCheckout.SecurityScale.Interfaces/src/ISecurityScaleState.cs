/*
 * One state of the scale state machine. The context is passed into each call rather than stored.
 * Activate and Deactivate receive the event that caused the transition.
 */
using SelfCheckout.SecurityScale.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces
{
	public interface ISecurityScaleState
	{
		string Name { get; }

		void CheckForWeightChange(ISecurityScaleContext context);
		void ConfirmWeight(ISecurityScaleContext context);
		void Activate(ISecurityScaleContext context, SecurityScaleEvent @event);
		void Deactivate(ISecurityScaleContext context, SecurityScaleEvent @event);
	}
}
