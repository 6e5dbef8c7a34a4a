/*
 * Drives the attendant-assistance beam state from security scale events. Every event from the
 * scale service goes through a fresh visitor. The state is on only while the latest event is an
 * item-weight-not-found, item-not-found or weight-greater-or-less event, and any other event turns
 * it off.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using System;
    using Engine.AttendantNotification;
    using Interfaces;
    using Interfaces.Events;
    using Interfaces.Helpers;

    internal class AttendantAssistanceRequiredStateDiscriminator : ActiveBeamStateDiscriminator
    {
        /// <summary>
        /// IsTriggeringEvent starts false and has a private setter, so only the three overrides
        /// below can raise it; every other event type leaves it false.
        /// </summary>
        private class InStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsTriggeringEvent { get; private set; }

            public override void Visit(SecurityScaleItemWeightNotFoundEvent @event)
            {
                this.IsTriggeringEvent = true;
            }

            public override void Visit(SecurityScaleItemNotFoundEvent @event)
            {
                this.IsTriggeringEvent = true;
            }

            public override void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
            {
                this.IsTriggeringEvent = true;
            }
        }

        public AttendantAssistanceRequiredStateDiscriminator(
            string discriminatorName, 
            int discriminatorPriority, 
            string lightPattern, 
            BeamManager beamManager,
            ISecurityScaleService securityScaleService) 
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            securityScaleService.Subscribe((SecurityScaleEvent data) =>
                {
                    // A new verifier for each event keeps a flag left by an earlier event from
                    // carrying over into this one.
                    var verifier = new InStateVerifier();
                    data.Accept(verifier);
                    this.IsInStateValue = verifier.IsTriggeringEvent;
                }
            );
        }
    }
}
