/*
 * Puts the beam in state when the latest scale event is an unexpected add or remove and no
 * customer-own-bag process is running. Scale events set hasWeightUnexpectedlyChanged and
 * bag-processing updates set isCustomerOwnBagProcessOngoing. Either update then recomputes
 * IsInStateValue as the first flag AND NOT the second.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using System;
    using Engine.AttendantNotification;
    using Engine.AttendantNotification.Interfaces;
    using Engine.Services.Interfaces;
    using Interfaces;
    using Interfaces.Events;

    internal class AttendantAssistancePossiblyRequiredStateDiscriminator : ActiveBeamStateDiscriminator
    {
        private bool hasWeightUnexpectedlyChanged;
        private bool isCustomerOwnBagProcessOngoing;

        public AttendantAssistancePossiblyRequiredStateDiscriminator(
            string discriminatorName, 
            int discriminatorPriority, 
            string lightPattern, 
            BeamManager beamManager,
            ISecurityScaleService securityScaleService,
            CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior) 
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            securityScaleService.Subscribe((SecurityScaleEvent securityScaleEvent) => this.ObserveSecurityScaleEvents(securityScaleEvent));
            customerOwnBagProcessingBehavior.Subscribe(data => this.ObserveCustomerOwnBagProcess(data));
        }

        private bool IsTriggeringEvent(SecurityScaleEvent e)
        {
            return e is SecurityScaleUnexpectedRemoveEvent || e is SecurityScaleUnexpectedAddEvent;
        }

        private void ObserveSecurityScaleEvents(SecurityScaleEvent data)
        {
            // The flag is overwritten on every scale event rather than latched. For example, an
            // unexpected add followed by any other event type brings it back to false.
            this.hasWeightUnexpectedlyChanged = this.IsTriggeringEvent(data);
            
            this.IsInStateValue = this.hasWeightUnexpectedlyChanged  && !this.isCustomerOwnBagProcessOngoing;
        }

        private void ObserveCustomerOwnBagProcess(CustomerOwnBagProcessingBehavior data)
        {
            this.isCustomerOwnBagProcessOngoing = data.IsProcessing;
            // Example: an unexpected remove while a bag is being processed leaves the state false.
            // When IsProcessing later turns false, the stored weight flag makes the state true
            // without any new scale event.
            this.IsInStateValue = this.hasWeightUnexpectedlyChanged && !this.isCustomerOwnBagProcessOngoing;
        }
    }
}
