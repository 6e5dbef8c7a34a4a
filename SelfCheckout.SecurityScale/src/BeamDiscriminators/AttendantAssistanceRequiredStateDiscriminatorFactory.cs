/*
 * Creates an AttendantAssistanceRequiredStateDiscriminator named
 * "SecurityScaleAttendantAssistanceRequired". It passes on the caller's beam manager, priority and
 * light pattern together with the scale service injected at construction. That same service
 * instance goes to every discriminator this factory creates.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using Engine.AttendantNotification;
    using Engine.AttendantNotification.Interfaces;
    using Interfaces;

    internal class AttendantAssistanceRequiredStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly ISecurityScaleService securityScaleService;

        public string DiscriminatorName
        {
            get { return "SecurityScaleAttendantAssistanceRequired"; }
        }

        public IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AttendantAssistanceRequiredStateDiscriminator(
                this.DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                this.securityScaleService
            );
        }
        public AttendantAssistanceRequiredStateDiscriminatorFactory(
            ISecurityScaleService securityScaleService)
        {
            this.securityScaleService = securityScaleService;
        }
    }
}
