/*
 * Marks the checkout as closed from the SCO state change stream. Each change recomputes the value,
 * which stays fixed until the next change arrives. The factory stores the stream and hands it,
 * with the BeamManager, to each discriminator it creates.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class IsClosedDiscriminator : ActiveBeamStateDiscriminator
    {
        public IsClosedDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, BeamManager beamManager, IObservable<ScoStateChange> scoStateService)
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            scoStateService.Subscribe(change =>
            {
                // A state type of None lights the closed pattern as well as Closed does. Every
                // other type, AwaitingCustomer included, clears it.
                IsInStateValue = change.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.None
                    || change.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.Closed;
            });
        }
    }
    internal class IsClosedDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IObservable<ScoStateChange> statusService;
        public string DiscriminatorName => "IsClosed";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new IsClosedDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, beamManager, statusService);
        }

        public IsClosedDiscriminatorFactory(IObservable<ScoStateChange> statusService)
        {
            this.statusService = statusService;
        }
    }
}
