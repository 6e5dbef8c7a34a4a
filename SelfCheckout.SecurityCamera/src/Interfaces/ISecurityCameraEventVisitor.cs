/*
 * Visitor with one overload per concrete camera event type, called back from each event's Accept.
 */
using SelfCheckout.SecurityCamera.Events;

namespace SelfCheckout.SecurityCamera.Interfaces
{
    internal interface ISecurityCameraEventVisitor
    {
        void Visit(SecurityCameraCustomerInSightEvent @event);

        void Visit(SecurityCameraCustomerOutOfSightEvent @event);
    }
}
