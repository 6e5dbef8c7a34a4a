/*
 * Tracks whether a customer transaction is open, recomputing on every SCO state change and holding
 * the value between changes. The factory passes its stored stream and the BeamManager to each
 * discriminator it creates.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class IsReceiptOpenDiscriminator : ActiveBeamStateDiscriminator
    {
        public IsReceiptOpenDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, BeamManager beamManager, IObservable<ScoStateChange> scoStateService)
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            scoStateService.Subscribe(change =>
            {
                // The decision rests entirely on IsInCustomerTransaction of the processing state,
                // so which state types count is defined there, not here.
                IsInStateValue = change.StageProcessingRegistrator.ProcessingState.IsInCustomerTransaction();
            });
        }
    }
    internal class IsReceiptOpenDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IObservable<ScoStateChange> statusService;
        public string DiscriminatorName => "IsReceiptOpen";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new IsReceiptOpenDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, beamManager, statusService);
        }

        public IsReceiptOpenDiscriminatorFactory(IObservable<ScoStateChange> statusService)
        {
            this.statusService = statusService;
        }
    }
}
