/*
 * Exposes the cash register's paper-ending flag as a beam state discriminator. On each Create
 * call, the factory builds a discriminator that subscribes to the register observable it holds.
 * Every emitted service snapshot overwrites IsInStateValue with that snapshot's IsPaperEnding, so
 * the state follows the latest emission.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.AttendantNotification.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class PaperEndingDiscriminator : ActiveBeamStateDiscriminator
    {
        public PaperEndingDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            BeamManager beamManager,
            IObservable<LorleRelRegisterService> cashRegisterService) :
            base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            cashRegisterService.Subscribe(service => IsInStateValue = service.IsPaperEnding);
        }
    }

    internal class PaperEndingDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IObservable<LorleRelRegisterService> cashRegisterService;

        public string DiscriminatorName => "PaperEnding";

        public IBeamStateDiscriminator Create(
            BeamManager beamManager,
            int discriminatorPriority,
            string lightPattern)
        {
            return new PaperEndingDiscriminator(
                DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                beamManager,
                cashRegisterService);
        }

        /// <summary>
        /// The same observable instance goes to every discriminator this factory creates, so each
        /// one subscribes on its own.
        /// </summary>
        public PaperEndingDiscriminatorFactory(IObservable<LorleRelRegisterService> cashRegisterService)
        {
            this.cashRegisterService = cashRegisterService;
        }
    }
}
