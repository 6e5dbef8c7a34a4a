/*
 * Camera event for a customer who is back in view; Accept sends the visitor to its in-sight Visit
 * overload.
 */
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera.Events
{
    internal class SecurityCameraCustomerInSightEvent : SecurityCameraEvent
    {
        public override void Accept(ISecurityCameraEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
