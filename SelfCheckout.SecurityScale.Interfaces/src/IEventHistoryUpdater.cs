/*
 * Single-method contract for recording a security scale event in the history.
 */
using SelfCheckout.SecurityScale.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces
{
	public interface IEventHistoryUpdater
	{
		void UpdateHistory(SecurityScaleEvent @event);
	}
}
