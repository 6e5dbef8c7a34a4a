/*
 * Creates an AssistModeStateDiscriminator named "AssistMode". It passes on the beam manager,
 * priority and light pattern given by the caller, plus the mode-change stream injected at
 * construction. Each Create call returns a new discriminator with its own subscription to that
 * stream.
 */
namespace SelfCheckout.SecurityScale.BeamDiscriminators
{
    using System;
    using Engine.AttendantNotification;
    using Engine.AttendantNotification.Interfaces;
    using Engine.Services.Interfaces;

    internal class AssistModeStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IObservable<ScoAttendantModeChange> scoStateService;

        public string DiscriminatorName
        {
            get { return "AssistMode"; }
        }

        public IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AssistModeStateDiscriminator(
                this.DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                this.scoStateService
            );
        }

        public AssistModeStateDiscriminatorFactory(IObservable<ScoAttendantModeChange> scoStateService)
        {
            this.scoStateService = scoStateService;
        }
    }
}
