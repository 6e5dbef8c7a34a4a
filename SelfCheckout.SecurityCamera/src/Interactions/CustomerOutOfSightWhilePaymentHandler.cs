/*
 * Warns when the customer leaves the camera's view during payment. A processing state change with
 * a PaymentRequested trigger starts monitoring; any other processing change, or a switch into
 * attended mode, stops it. While monitoring, an out-of-sight event arms a one-shot timer of
 * WarningTimeout milliseconds. When the timer fires, the handler publishes an active beam event,
 * plays the warning sound and raises the out-of-sight alert. An in-sight event or StopMonitoring
 * reverses all of these.
 */
using System;
using System.Reactive.Linq;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using System.Reactive.Subjects;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.SecurityCamera.Configurations;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Helpers;
using SelfCheckout.SecurityCamera.Interfaces;
using SelfCheckout.SecurityCamera.Alerts;

namespace SelfCheckout.SecurityCamera.Interactions
{
    internal class CustomerOutOfSightWhilePaymentHandler : IObservable<SecurityCameraBeamEvent>
    {
        /// <summary>
        /// The timer, the sound handle and the revoker are written by the timer callback and read
        /// by the in-sight and stop paths, which dispose, stop or revoke them.
        /// </summary>
        private IDisposable timerDisposable;
        private ICustomerAuditoryInformationPlaybackHandle playbackHandler;

        private const string AuditoryInformationId = "CustomerOutOfSightWhilePayment";

        private readonly ISecurityCameraServiceAggregator securityCameraServiceAggregator;
        private readonly IScoStateService scoStateService;
        private readonly BehaviorConfiguration configuration;
        private readonly ICustomerAuditoryInformation customerAuditoryInformation;
        private readonly IAlertService alertService;

        private readonly Subject<SecurityCameraBeamEvent> securityCameraBeamEventStream = new Subject<SecurityCameraBeamEvent>();

        /// <summary>
        /// These are null whenever monitoring is off: StartMonitoring checks them for null so
        /// repeated starts add no second subscription, and StopMonitoring sets them back to null.
        /// </summary>
        private IDisposable outOfSightSubscription;
        private IDisposable inSightSubscription;
        private IAlertRevoker alertRevoker;

        public CustomerOutOfSightWhilePaymentHandler(
            [NotNull] BehaviorConfiguration configuration,
            [NotNull] IScoStateService scoStateService,
            [NotNull] ISecurityCameraServiceAggregator securityCameraServiceAggregator,
            [NotNull] ICustomerAuditoryInformation customerAuditoryInformation,
            [NotNull] IAlertService alertService)
        {
            this.securityCameraServiceAggregator = securityCameraServiceAggregator;
            this.scoStateService = scoStateService;
            this.customerAuditoryInformation = customerAuditoryInformation;
            this.alertService = alertService;
            this.configuration = configuration;

            customerAuditoryInformation.RegisterAuditoryInformation(
                AuditoryInformationId,
                configuration.WarningSoundFilePath,
                null,
                null);

            ((IObservable<ScoStateChange>)scoStateService).Where(change => change is ScoStateProcessing).Subscribe(change =>
            {
                // Only processing changes reach here: PaymentRequested starts monitoring, and any
                // other processing trigger stops it.
                if (change.TransitionTrigger.Type == ScoStateTransitionTriggerType.PaymentRequested)
                {
                    StartMonitoring();
                }
                else
                {
                    StopMonitoring();
                }
            });

            ((IObservable<ScoAttendantModeChange>)scoStateService).Subscribe(change =>
            {
                // Entering attended mode stops monitoring; leaving it does not restart monitoring,
                // which waits for the next PaymentRequested change.
                if (change.NewMode.IsAttendedModeEnabled(out IAttendedModeDescriptor _))
                {
                    StopMonitoring();
                }
            });
        }

        public IDisposable Subscribe(IObserver<SecurityCameraBeamEvent> observer)
        {
            return securityCameraBeamEventStream.Subscribe(observer);
        }

        private void StartMonitoring()
        {
            if (outOfSightSubscription == null)
            {
                // Deduplicating by event type drops repeats: OutOfSight, OutOfSight, InSight lets
                // through only the first OutOfSight and the InSight. The first event after
                // subscribing always passes.
                outOfSightSubscription = securityCameraServiceAggregator
                    .DistinctUntilChanged(new OnlyEventTypeSecurityCameraEventComparer())
                    .Where(@event => @event is SecurityCameraCustomerOutOfSightEvent)
                    .Subscribe(data =>
                    {
                        // Attended mode is also checked when each event arrives, so an
                        // out-of-sight event while attended mode is on arms no timer.
                        if (scoStateService.IsAttendedModeEnabled(out _))
                        {
                            return;
                        }

                        // The timer fires once after WarningTimeout; with the default of 3000 the
                        // customer has three seconds to come back before the warning.
                        timerDisposable = Observable.Timer(TimeSpan.FromMilliseconds(configuration.WarningTimeout))
                            .Subscribe(_ =>
                            {
                                timerDisposable?.Dispose();

                                // The active beam event comes first, then the sound, then the
                                // alert, whose text comes from the out-of-sight event captured by
                                // this callback.
                                securityCameraBeamEventStream.OnNext(
                                    new SecurityCameraBeamEvent { Active = true, });

                                playbackHandler = customerAuditoryInformation
                                    .PlayInformation(AuditoryInformationId);

                                Alert alert =
                                    SecurityCameraAlertRepository
                                        .CreateAlertFrom
                                        (SecurityCameraAlertRepository.CustomerOutOfSight, data);

                                alertRevoker = alertService.Invoke(alert);
                            });
                    });
            }

            if (inSightSubscription == null)
            {
                inSightSubscription = securityCameraServiceAggregator
                    .DistinctUntilChanged(new OnlyEventTypeSecurityCameraEventComparer())
                    .Where(@event => @event is SecurityCameraCustomerInSightEvent)
                    .Subscribe(@event =>
                    {
                        // Publishes inactive even if no warning had fired, as when the customer
                        // returns within the timeout; disposing the timer then cancels that
                        // warning.
                        securityCameraBeamEventStream.OnNext(new SecurityCameraBeamEvent { Active = false, });

                        playbackHandler?.Stop();
                        timerDisposable?.Dispose();

                        if (alertRevoker != null)
                        {
                            alertRevoker.Revoke();
                            alertRevoker = null;
                        }
                    });
            }
        }

        private void StopMonitoring()
        {
            playbackHandler?.Stop();
            // The timer is disposed before the inactive event, so a pending warning cannot publish
            // Active = true after it.
            timerDisposable?.Dispose();

            securityCameraBeamEventStream.OnNext(new SecurityCameraBeamEvent { Active = false });

            if (alertRevoker != null)
            {
                alertRevoker.Revoke();
                alertRevoker = null;
            }

            // Disposing both subscriptions and setting them to null lets the next StartMonitoring
            // build fresh pipelines, whose deduplication starts over.
            outOfSightSubscription?.Dispose();
            outOfSightSubscription = null;
            inSightSubscription?.Dispose();
            inSightSubscription = null;
        }
    }
}
