/*
 * Creates a SecurityScaleCustomerOwnBagTooHeavyStateDiscriminator named
 * "SecurityScaleCustomerOwnBagTooHeavy". It passes on the caller's beam manager, priority and
 * light pattern along with the scale service injected at construction. Each created discriminator
 * subscribes to that shared service itself; the factory holds no state beyond the service
 * reference.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using Engine.AttendantNotification;
    using Engine.AttendantNotification.Interfaces;
    using Interfaces;

    internal class SecurityScaleCustomerOwnBagTooHeavyStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly ISecurityScaleService securityScaleService;

        public string DiscriminatorName
        {
            get { return "SecurityScaleCustomerOwnBagTooHeavy"; }
        }

        public IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new SecurityScaleCustomerOwnBagTooHeavyStateDiscriminator(
                this.DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                this.securityScaleService
            );
        }
        public SecurityScaleCustomerOwnBagTooHeavyStateDiscriminatorFactory(
            ISecurityScaleService securityScaleService)
        {
            this.securityScaleService = securityScaleService;
        }
    }
}
