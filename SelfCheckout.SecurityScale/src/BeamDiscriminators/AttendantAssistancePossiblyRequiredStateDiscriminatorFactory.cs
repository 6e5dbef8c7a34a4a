/*
 * Creates an AttendantAssistancePossiblyRequiredStateDiscriminator named
 * "SecurityScaleAttendantAssistancePossiblyRequired". It passes on the caller's beam manager,
 * priority and light pattern, plus the scale service and bag-processing behavior injected here.
 * Both dependencies are shared by every discriminator it creates, and each discriminator adds its
 * own subscriptions to them, so repeated Create calls yield independent observers of the same
 * sources.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using Engine.AttendantNotification;
    using Engine.AttendantNotification.Interfaces;
    using Interfaces;

    internal class AttendantAssistancePossiblyRequiredStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly ISecurityScaleService securityScaleService;
        private readonly CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior;

        public string DiscriminatorName
        {
            get { return "SecurityScaleAttendantAssistancePossiblyRequired"; }
        }

        public IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AttendantAssistancePossiblyRequiredStateDiscriminator(
                this.DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                this.securityScaleService,
                this.customerOwnBagProcessingBehavior
            );
        }

        public AttendantAssistancePossiblyRequiredStateDiscriminatorFactory(
            ISecurityScaleService securityScaleService,
            CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior)
        {
            this.securityScaleService = securityScaleService;
            this.customerOwnBagProcessingBehavior = customerOwnBagProcessingBehavior;
        }
    }
}
