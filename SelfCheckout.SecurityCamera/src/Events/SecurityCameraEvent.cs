/*
 * Base of the camera events: records the local creation time and requires each subclass to pass
 * itself to a visitor through Accept.
 */
using System;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera.Events
{
    internal abstract class SecurityCameraEvent
    {
        protected SecurityCameraEvent()
        {
            TriggerTime = DateTime.Now;
        }

        public DateTime TriggerTime { get; }

        public abstract void Accept(ISecurityCameraEventVisitor visitor);
    }
}
