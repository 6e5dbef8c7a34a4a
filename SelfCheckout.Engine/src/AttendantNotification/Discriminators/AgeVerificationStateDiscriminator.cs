/*
 * Reports the age-verification state by looking, on each IsInState call, for an active alert of
 * type AgeConfirmationRequired. The factory passes the shared alert service through and does not
 * use the BeamManager.
 */
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using System;
using System.Linq;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class AgeVerificationStateDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly IAlertService alertService;

        public override bool IsInState()
        {
            // Matching is an exact, case-sensitive comparison on Type. The state lasts as long as
            // such an alert stays in ActiveAlerts, whatever other alerts exist.
            return alertService.ActiveAlerts.Any(a => a.Type == "AgeConfirmationRequired");
        }

        public AgeVerificationStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, IAlertService alertService)
            : base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.alertService = alertService;
        }
    }
    internal class AgeVerificationStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IAlertService alertService;
        public string DiscriminatorName => "AgeVerification";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AgeVerificationStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, alertService);
        }

        public AgeVerificationStateDiscriminatorFactory(IAlertService alertService)
        {
            this.alertService = alertService;
        }
    }
}
