/*
 * Turns the check-item idle beam state on when a receipt item adding event is followed by no other
 * scale event for the configured idle time. An adding event enables the timer, and any other event
 * disables it and clears the state. The timer's Elapsed handler then sets the state. Both paths
 * take stateLock, because Elapsed is raised on a thread-pool thread while events arrive on the
 * subscriber's thread.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using System;
    using System.Reactive.Linq;
    using System.Timers;

    using SelfCheckout.Engine.AttendantNotification;
    using SelfCheckout.SecurityScale.Configurations;
    using SelfCheckout.SecurityScale.Contracts;
    using SelfCheckout.SecurityScale.Contracts.Entities;
    using SelfCheckout.SecurityScale.Contracts.Events;
    using SelfCheckout.SecurityScale.Helpers;

    internal class SecurityScaleCheckItemIdleStateDiscriminator : ActiveBeamStateDiscriminator
    {
        /// <summary>
        /// Guards the timer's Enabled flag and IsInStateValue together, so a late Elapsed and a
        /// disabling event cannot interleave.
        /// </summary>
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
                var aTimer = new Timer();
                aTimer.Elapsed += this.OnElapsedTime;
                // The interval is in milliseconds, and System.Timers.Timer rejects a value of zero
                // or less with an ArgumentException.
                aTimer.Interval = SecurityScaleConfiguration
                    .Instance
                    .Behaviors
                    .CheckItem
                    .IdleTimeToCallAttendant;

                ((IObservable<SecurityScaleEvent>)securityScaleService)
                     .Subscribe(data =>
                     {
                         var checker = new InStateVerifier();
                         data.Accept(checker);

                         lock (this.stateLock)
                         {
                             // Enabled is true only for SecurityScaleReceiptItemAddingEvent, so
                             // every other event stops the idle countdown.
                             aTimer.Enabled = checker.IsTimerTriggeringEvent;
                             if (!aTimer.Enabled)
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
                // Elapsed can still be raised after a disabling event has run; rechecking Enabled
                // under the lock keeps such a stale tick from setting the state.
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
