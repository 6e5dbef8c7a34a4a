/*
 * Turns on a beam state when adding a receipt item on the security scale stays pending longer than
 * the configured idle time. InStateVerifier visits every scale event. A
 * SecurityScaleReceiptItemAddingEvent enables the timer, and any other event disables it and
 * clears IsInStateValue. When the timer fires while still enabled, IsInStateValue becomes true.
 * Both callbacks take stateLock, so an event and a tick never interleave.
 */
namespace SelfCheckout.GarvoTix.BeamDiscriminators
{
    using System;
    using System.Timers;

    using SelfCheckout.Engine.AttendantNotification;
    using SelfCheckout.GarvoTix.Configurations;
    using SelfCheckout.SecurityScale.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces.Events;
    using SelfCheckout.SecurityScale.Interfaces.Helpers;

    internal class SecurityScaleCheckItemIdleStateDiscriminator : ActiveBeamStateDiscriminator
    {
        private readonly object stateLock = new object();

        public SecurityScaleCheckItemIdleStateDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            BeamManager beamManager,
            ISecurityScaleService securityScaleService)
        : base(
            discriminatorName,
            discriminatorPriority,
            lightPattern,
            beamManager)
        {
            var timer = new Timer();
            timer.Elapsed += this.OnElapsedTime;
            // The interval is read from configuration once, here. The timer starts disabled, and
            // AutoReset keeps its default, so while enabled it fires once per interval.
            timer.Interval = GarvoTixConfiguration.Instance.Behaviors.CheckItem.IdleTimeToCallAttendant;

            securityScaleService.Subscribe(
                (SecurityScaleEvent data) =>
                    {
                        // A fresh visitor for each event means the flag reflects only this event.
                        // Every event type other than item-adding leaves the flag false.
                        var stateVerifier = new InStateVerifier();
                        data.Accept(stateVerifier);

                        lock (this.stateLock)
                        {
                            timer.Enabled = stateVerifier.IsTimerTriggeringEvent;

                            if (!timer.Enabled)
                            {
                                this.IsInStateValue = false;
                            }
                        }
                    });
        }

        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            lock (this.stateLock)
            {
                // Enabled is checked again under the lock because a tick can already be queued
                // when a later event disables the timer. Without this check, that stale tick would
                // set the state right after it was cleared.
                if (((Timer)source).Enabled)
                {
                    this.IsInStateValue = true;
                }
            }
        }

        private class InStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsTimerTriggeringEvent { get; private set; }

            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                this.IsTimerTriggeringEvent = true;
            }
        }
    }
}
