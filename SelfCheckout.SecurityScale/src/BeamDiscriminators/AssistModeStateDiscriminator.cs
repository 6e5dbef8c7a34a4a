/*
 * Beam state discriminator that follows attendant mode changes. On each change, IsInStateValue is
 * set to whether the new mode reports attended mode as enabled. The mode descriptor returned
 * through the out parameter is not used.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using System;
    using Engine.AttendantNotification;
    using Engine.AttendantNotification.Interfaces;
    using Engine.Services.Interfaces;

    internal class AssistModeStateDiscriminator : ActiveBeamStateDiscriminator
    {
        public AssistModeStateDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            BeamManager beamManager,
            IObservable<ScoAttendantModeChange> scoStateService
            )
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            scoStateService.Subscribe(data =>
            {
                IAttendedModeDescriptor modeDescriptor;
                this.IsInStateValue = data.NewMode.IsAttendedModeEnabled(out modeDescriptor);
            });
        }
    }
}
