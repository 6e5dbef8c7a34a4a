/*
 * Sets the open state from the SCO state change stream: it is true only while the processing state
 * type is AwaitingCustomer. The value is kept between changes.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class IsOpenStateDiscriminator : ActiveBeamStateDiscriminator
    {
        public IsOpenStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, BeamManager beamManager, IObservable<ScoStateChange> statusService)
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            // IsClosedDiscriminator tests None and Closed on the same type field, so for any
            // single change the two cannot both be true.
            statusService.Subscribe(change => IsInStateValue = change.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.AwaitingCustomer);
        }
    }
    internal class IsOpenStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IObservable<ScoStateChange> statusService;
        public string DiscriminatorName => "IsOpen";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new IsOpenStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, beamManager, statusService);
        }

        public IsOpenStateDiscriminatorFactory(IObservable<ScoStateChange> statusService)
        {
            this.statusService = statusService;
        }
    }
}
