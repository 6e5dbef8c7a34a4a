/*
 * Creates out-of-sight discriminators under the fixed name SecurityCameraCustomerOutOfSight,
 * taking priority, light pattern and beam manager from the caller and the beam service from
 * construction.
 */
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera.BeamDiscriminators
{
    internal class CustomerOutOfSightStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly ISecurityCameraBeamService securityCameraBeamService;

        public string DiscriminatorName => "SecurityCameraCustomerOutOfSight";

        public IBeamStateDiscriminator Create(
            BeamManager beamManager,
            int discriminatorPriority,
            string lightPattern)
        {
            // Each call builds a new discriminator, and each one subscribes itself to the same
            // injected beam service, so calling Create twice yields two subscribers.
            return new CustomerOutOfSightStateDiscriminator(
                DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                securityCameraBeamService);
        }

        public CustomerOutOfSightStateDiscriminatorFactory(
            ISecurityCameraBeamService securityCameraBeamService)
        {
            this.securityCameraBeamService = securityCameraBeamService;
        }
    }
}
