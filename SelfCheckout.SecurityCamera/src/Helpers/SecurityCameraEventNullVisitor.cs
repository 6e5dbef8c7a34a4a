/*
 * Visitor whose overloads do nothing; they are virtual, so a subclass can override only the event
 * types it needs.
 */
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera.Helpers
{
    internal class SecurityCameraEventNullVisitor : ISecurityCameraEventVisitor
    {
        public virtual void Visit(SecurityCameraCustomerInSightEvent @event)
        {
        }

        public virtual void Visit(SecurityCameraCustomerOutOfSightEvent @event)
        {
        }
    }
}
