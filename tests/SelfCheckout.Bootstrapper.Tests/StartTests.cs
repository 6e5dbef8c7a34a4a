using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Engine.Communication;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Tools;
using Xunit;

namespace SelfCheckout.Bootstrapper.Tests
{
    [Collection("kiosk")]
    public class StartTests
    {
        private readonly Kiosk kiosk;

        public StartTests(Kiosk kiosk)
        {
            this.kiosk = kiosk;
        }

        [Fact]
        public void ContainerBuildsFromTheShippedConfigurationWithEveryPlugin()
        {
            XDocument shipped = XDocument.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml"));
            // Every plug-in but the second weighing controller (GarvoTix, present for a switch from 055).
            Assert.Equal(new[] { "SelfCheckout.GarvoTix" }, shipped.Descendants("Plugin").Where(p => (string)p.Attribute("enabled") != "true").Select(p => (string)p.Attribute("assembly")));
            // All of them but the developer console, whose WPF parts Mono cannot build (see Kiosk).
            Assert.Equal(shipped.Descendants("Plugin").Select(p => (string)p.Attribute("assembly")).Where(a => a != "SelfCheckout.DeveloperConsole" && a != "SelfCheckout.GarvoTix"), kiosk.Plugins);

            Assert.Contains(kiosk.Container.Resolve<IEnumerable<IApplicationStartupItem>>(), item => item is PosCommunicationApplicationStartupItem);
            Assert.Contains(kiosk.Container.Resolve<IEnumerable<Nancy.NancyModule>>(), module => module is CashRegisterListenerModule);
            Assert.NotNull(kiosk.Container.Resolve<IScoStateService>());
            Assert.NotNull(kiosk.Container.Resolve<LorleRelRegisterService>());
            Assert.NotNull(kiosk.Container.Resolve<IInteractionService>());
            Assert.NotNull(kiosk.Container.Resolve<MainViewModel>());
        }

        [Fact]
        public void TendersAreRegisteredFromRepositories()
        {
            Assert.Equal(new[] { "Cash", "Card" }, kiosk.Container.Resolve<IPaymentProvider>().GetPayments().Select(p => p.Id));

            // A definition with an unknown type or without a strategy is skipped; the rest register.
            var provider = new PaymentProvider();
            ScoBootstrapper.PaymentsRegistration.Register(provider, XElement.Parse(
                "<Repository><Payment><Id>Bon</Id><Type>Coupon</Type><AddStrategy><AddPaymentByBarcodeStrategy><Barcode>99</Barcode></AddPaymentByBarcodeStrategy></AddStrategy></Payment>" +
                "<Payment><Id>Karta</Id><Type>Card</Type></Payment>" +
                "<Payment><Id>Bon</Id><Type>Voucher</Type><AddStrategy><AddPaymentByBarcodeStrategy><Barcode>99</Barcode></AddPaymentByBarcodeStrategy></AddStrategy></Payment></Repository>"));
            Assert.Equal(new[] { "Bon" }, provider.GetPayments().Select(p => p.Id));
        }

        [Fact]
        public void StartupProgressReachesTheStartupScreen()
        {
            Assert.Equal(
                new[] { "Wczytywanie konfiguracji ...", "Wczytywanie wtyczek ...", "Uruchamianie wtyczek ..." },
                kiosk.ProgressScreen.LogLines.Select(l => l.Message).Where(m => m.EndsWith("...") && !m.StartsWith("Uruchamianie zdalnego")));
        }

        [Fact]
        public void ScannersFollowScreenAddingStateAndWeight()
        {
            var conductor = new Conductor<IScreen>.Collection.OneActive();
            var adding = new Subject<bool>();
            var states = new Subject<ScoStateChange>();
            var scale = new Scale();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(conductor);
            builder.RegisterInstance(adding).Named<IObservable<bool>>("AddingArticle");
            builder.RegisterInstance(states).As<IObservable<ScoStateChange>>();
            builder.RegisterInstance(scale).As<ICustomerScaleMonitor>();
            Singleton<ViewsWithScannerEnabledHelper>.Instance.ViewsWithBarcodeScannerEnabled.Add(typeof(Screen));
            ScoBootstrapper.ScannerActivation.Setup(builder.Build());
            var scanners = Singleton<BarcodeScannerManager>.Instance;
            Thread.Sleep(500); // the pipeline subscribes on a pool thread

            conductor.ActivateItem(new Screen());
            states.OnNext(new ScoStateActivation(new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.WorkstationOpened), null));
            scale.Reads.OnNext(new WeightRead(0m, 0m, WeightRead.WeighingStatus.Stable, WeightRead.UnitOfWeight.Kilogram));
            WaitFor(scanners, true);
            adding.OnNext(true);
            WaitFor(scanners, false);
            adding.OnNext(false);
            WaitFor(scanners, true);
            scale.Reads.OnNext(new WeightRead(0.150m, 0m, WeightRead.WeighingStatus.Stable, WeightRead.UnitOfWeight.Kilogram));
            WaitFor(scanners, false);
            scale.Reads.OnNext(new WeightRead(0m, 0m, WeightRead.WeighingStatus.Stable, WeightRead.UnitOfWeight.Kilogram));
            WaitFor(scanners, true);
            var receipt = kiosk.Container.Resolve<ReceiptViewModel>();
            Singleton<ViewsWithScannerEnabledHelper>.Instance.ViewsWithBarcodeScannerEnabled.Add(typeof(ReceiptViewModel));
            conductor.ActivateItem(receipt);
            states.OnNext(new ScoStateActivation(new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened), null));
            WaitFor(scanners, false);
            states.OnNext(new ScoStateActivation(new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionArticleAdded), null));
            WaitFor(scanners, true);
            conductor.ActivateItem(new Conductor<IScreen>());
            WaitFor(scanners, false);
        }

        private static void WaitFor(BarcodeScannerManager scanners, bool enabled)
        {
            for (int i = 0; i < 50 && scanners.IsScannerEnabled() != enabled; i++)
            {
                Thread.Sleep(20);
            }
            Assert.Equal(enabled, scanners.IsScannerEnabled());
        }

        private class Scale : ICustomerScaleMonitor
        {
            public Subject<ScaleRead> Reads { get; } = new Subject<ScaleRead>();

            public ThreadSafeValueAccessor<bool> MonitoringInProgress { get; } = new ThreadSafeValueAccessor<bool>(false);

            public IDisposable Subscribe(IObserver<ScaleRead> observer) => Reads.Subscribe(observer);

            public bool IsMonitoringEnabled() => true;

            public bool IsMonitoringAfterReceiptFinalizationEnabled() => false;

            public bool IsScannerDeactivationOnNonZeroWeightEnabled() => true;
        }
    }
}
