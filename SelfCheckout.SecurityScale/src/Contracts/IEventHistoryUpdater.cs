/*
 * Contract for recording one security scale event into history.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using SelfCheckout.SecurityScale.Contracts.Entities;

    public interface IEventHistoryUpdater
    {
        void UpdateHistory(SecurityScaleEvent @event);
    }
}
