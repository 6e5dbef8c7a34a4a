/*
 * Tracks whether the current receipt holds an age-restricted article without a confirmed adult.
 * Unlike the polled discriminators, it recomputes its value each time the register service
 * observable emits and stores it in IsInStateValue from the base class. Between emissions the
 * value stays as last set. The factory forwards the observable and the BeamManager.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using System;
using System.Linq;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    public class AgeArticleOnReceiptStateDiscriminator : ActiveBeamStateDiscriminator
    {
        public AgeArticleOnReceiptStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, BeamManager beamManager, IObservable<LorleRelRegisterService> cashRegisterService)
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            cashRegisterService.Subscribe(service =>
            {
                // Only an IsAnAdult of exactly true clears the state here; any other value goes on
                // to the receipt check.
                if (service.IsAnAdult == true)
                {
                    IsInStateValue = false;
                }
                else
                {
                    if (service.Receipt == null)
                    {
                        IsInStateValue = false;
                    }
                    else
                    {
                        // Example: a receipt with one article of minimum age 0 and one of age 18
                        // yields true, and with only the first it yields false. A receipt with no
                        // positions also yields false.
                        IsInStateValue = service.Receipt.Positions.Any(x => x.Article.MinimumCustomerAge > 0);
                    }
                }
            });
        }
    }
    internal class AgeArticleOnReceiptStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IObservable<LorleRelRegisterService> cashRegisterService;
        public string DiscriminatorName => "AgeArticleOnReceipt";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AgeArticleOnReceiptStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, beamManager, cashRegisterService);
        }

        public AgeArticleOnReceiptStateDiscriminatorFactory(IObservable<LorleRelRegisterService> cashRegisterService)
        {
            this.cashRegisterService = cashRegisterService;
        }
    }
}
