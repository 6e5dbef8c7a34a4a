/*
 * On/off beam signal published by the handlers; TriggerTime holds the local creation time, and
 * Active carries the state.
 */
using System;

namespace SelfCheckout.SecurityCamera.Events
{
    internal class SecurityCameraBeamEvent
    {
        public SecurityCameraBeamEvent()
        {
            TriggerTime = DateTime.Now;
        }

        public DateTime TriggerTime { get; }

        public bool Active { get; set; }
    }
}
