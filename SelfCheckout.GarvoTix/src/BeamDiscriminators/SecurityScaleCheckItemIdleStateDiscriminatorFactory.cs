/*
 * Builds idle-state beam discriminators for security-scale item checks. The scale service is
 * captured once at construction and passed to every discriminator that Create returns, along with
 * the fixed name and the caller's beam manager, priority and light pattern.
 */
namespace SelfCheckout.GarvoTix.BeamDiscriminators
{
    using SelfCheckout.Engine.AttendantNotification;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces;

    internal class SecurityScaleCheckItemIdleStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly ISecurityScaleService securityScaleService;

        public SecurityScaleCheckItemIdleStateDiscriminatorFactory(ISecurityScaleService securityScaleService)
        {
            this.securityScaleService = securityScaleService;
        }

        /// <summary>
        /// Fixed name given to each created discriminator; Create reads this property, so both
        /// always agree.
        /// </summary>
        public string DiscriminatorName => "SecurityScaleCheckItemIdle";

        public IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new SecurityScaleCheckItemIdleStateDiscriminator(
                this.DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                this.securityScaleService);
        }
    }
}
