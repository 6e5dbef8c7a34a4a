/*
 * Follows assistance requests through the alert service's change stream instead of polling.
 * Invoking an AssistanceRequested alert sets the state and revoking one clears it. The value is
 * stored in IsInStateValue from the base class, and the factory supplies the BeamManager that base
 * class constructor takes.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using System;
using System.Linq;
using System.Reactive.Linq;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class AwaitingForAttendantStateDiscriminator : ActiveBeamStateDiscriminator
    {
        public AwaitingForAttendantStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, BeamManager beamManager, IAlertService alertService)
            : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            // The two subscriptions keep only the latest matching event. With two assistance
            // alerts invoked and one revoked, the state is false, because invokes are not counted.
            alertService.Where(ac => ac is AlertInvoked ai && IsMonitoredAlert(ai.Alert)).Subscribe(ai => IsInStateValue = true);
            alertService.Where(ac => ac is AlertRevoked ai && IsMonitoredAlert(ai.Alert)).Subscribe(ai => IsInStateValue = false);
        }

        /// <summary>
        /// Both filters share this check, so changing the alert type here changes setting and
        /// clearing together.
        /// </summary>
        private bool IsMonitoredAlert(Alert alert) => alert.Type == "AssistanceRequested";
    }
    internal class AwaitingForAttendantStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly IAlertService alertService;
        public string DiscriminatorName => "AwaitingForAttendant";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AwaitingForAttendantStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, beamManager, alertService);
        }

        public AwaitingForAttendantStateDiscriminatorFactory(IAlertService alertService)
        {
            this.alertService = alertService;
        }
    }
}
