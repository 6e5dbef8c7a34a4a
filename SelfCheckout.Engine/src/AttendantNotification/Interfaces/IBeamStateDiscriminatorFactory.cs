/*
 * Builds discriminators by name, giving each one the BeamManager, its priority and its light
 * pattern.
 */
namespace SelfCheckout.Engine.AttendantNotification.Interfaces
{
    public interface IBeamStateDiscriminatorFactory
    {
        string DiscriminatorName { get; }

        IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern);
    }
}
