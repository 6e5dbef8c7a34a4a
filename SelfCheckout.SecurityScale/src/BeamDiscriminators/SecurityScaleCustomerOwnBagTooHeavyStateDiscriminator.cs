/*
 * Puts the beam in state while the most recent scale event is a customer-own-bag event whose
 * maximum bag weight is exceeded.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using System;
    using Engine.AttendantNotification;
    using Interfaces;
    using Interfaces.Events;
    using Interfaces.Helpers;

    internal class SecurityScaleCustomerOwnBagTooHeavyStateDiscriminator : ActiveBeamStateDiscriminator
    {
        /// <summary>
        /// The flag starts false, and only a SecurityScaleCustomerOwnBagEvent can change it, so
        /// every other event type yields false.
        /// </summary>
        private class InStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsTriggeringEvent { get; private set; }

            public override void Visit(SecurityScaleCustomerOwnBagEvent @event)
            {
                this.IsTriggeringEvent = @event.IsMaxBagWeightExceeded;
            }
        }

        public SecurityScaleCustomerOwnBagTooHeavyStateDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            BeamManager beamManager,
            ISecurityScaleService securityScaleService)
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            securityScaleService.Subscribe((SecurityScaleEvent data) =>
            {
                // A new verifier for each event makes the state follow only the latest event. A
                // too-heavy bag event sets it true, and the next event of any other kind sets it
                // back to false.
                var verifier = new InStateVerifier();
                data.Accept(verifier);
                this.IsInStateValue = verifier.IsTriggeringEvent;
            });
        }
    }
}
