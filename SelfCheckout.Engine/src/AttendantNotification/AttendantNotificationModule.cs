/*
 * Wires the attendant-notification light tower into Autofac. It builds the list of light patterns
 * once, while the module loads. It hands that list to a single BeamManager, which also receives
 * the state provider, every registered beam and an error handler. The manager is exposed both as
 * itself and as a stream of BeamPatternChange. Twelve discriminator factories are registered under
 * one interface, which Autofac resolves together as a sequence. Two startup items, one for the
 * beam and one for the pager, are added for application start.
 */
using Autofac;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.AttendantNotification.Discriminators;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Patterns;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace SelfCheckout.Engine.AttendantNotification
{
    public class AttendantNotificationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            List<IBeamPattern> beamPatternsFromConfig = new List<IBeamPattern>();

            // Patterns from configuration replace the built-in set completely: if even one
            // LightPattern is configured, none of the ten defaults below is registered.
            // Configuration is read here only once, when the container is built.
            if (Singleton<ApplicationConfiguration>.Instance.Lights.LightPatterns.Count > 0)
            {
                foreach (LightPattern lightPattern in Singleton<ApplicationConfiguration>.Instance.Lights.LightPatterns)
                {
                    beamPatternsFromConfig.Add(new BeamPattern(lightPattern));
                }
            }
            else
            {
                // Fallback set, used only when configuration lists no light patterns.
                beamPatternsFromConfig.AddRange(new IBeamPattern[] { new DefaultBeamPattern(), new ClosedBeamPattern(), new LockedBeamPattern(), new BlinkingGreenBeamPattern(), new BlinkingRedBeamPattern(), new ContinuousGreenBeamPattern(), new ContinuousRedBeamPattern(), new SoftAlarmBeamPattern(), new HardAlarmBeamPattern(), new PulseBeamPattern() });
            }

            // The lambda captures the list filled above. SingleInstance means one BeamManager is
            // created, and the same object serves both registrations: resolving
            // IObservable<BeamPatternChange> yields the instance that is resolved as BeamManager.
            builder.Register(c => new BeamManager(c.Resolve<IBeamStateProvider>(), beamPatternsFromConfig, c.Resolve<IEnumerable<IBeam>>(), c.Resolve<IBeamErrorHandler>())).AsSelf().As<IObservable<BeamPatternChange>>().SingleInstance();

            // Registering many types against IBeamStateDiscriminatorFactory lets a consumer of
            // IEnumerable<IBeamStateDiscriminatorFactory> receive all twelve, while resolving the
            // interface alone yields only the last one registered. These factories, the provider
            // and the error handler use Autofac's default per-dependency lifetime, so each resolve
            // creates a new instance.
            builder.RegisterType<IsLockedStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<PaperEndingDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<UnknownProductStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<AcceptItemStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<AgeVerificationStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<FiscalPrinterErrorStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<AwaitingForAttendantStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<PaymentErrorDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<AgeArticleOnReceiptStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<IsClosedDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<IsOpenStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<IsReceiptOpenDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<BeamStateProvider>().As<IBeamStateProvider>();
            builder.RegisterType<ImmediateBeamErrorHandler>().As<IBeamErrorHandler>();
            builder.RegisterType<BeamApplicationStartupItem>().As<IApplicationStartupItem>().SingleInstance();
            // The pager item takes PagerManager from its process-wide Singleton rather than from
            // the container, so no registration can replace it.
            builder.Register(c => new PagerApplicationStartupItem(c.Resolve<IObservable<AlertChange>>(), c.Resolve<IScoStateService>(), Singleton<PagerManager>.Instance)).As<IApplicationStartupItem>().SingleInstance();

        }
    }
}
