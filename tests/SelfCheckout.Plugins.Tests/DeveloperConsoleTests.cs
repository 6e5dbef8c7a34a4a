using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.DeveloperConsole.Devices;
using SelfCheckout.DeveloperConsole.ViewModels;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces.Events;
using Xunit;

namespace SelfCheckout.Plugins.Tests
{
    public class DeveloperConsoleTests
    {
        private class Listener : IHandle<object>
        {
            public readonly List<string> Received = new List<string>();

            public void Handle(object message)
            {
                lock (Received)
                    Received.Add(message is BarcodeEnteredEvent scan ? scan.Barcode.Code + (scan.Barcode.Source == global::CashRegister.Entities.PluInputMode.Scanner ? " scanned" : " typed") : ((ShowCustomerMessageRequestedEvent)message).Message);
            }
        }

        [Fact]
        public void ScannerEmulatorPublishesScannedCodesAndABanner()
        {
            // The view models as the plug-in registers them, built here without the container: PluginManager loads
            // the plug-in, but under Mono the container cannot be built from its registrations (its bulb view model
            // holds a WPF Color).
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "Config.xml"), "<Config />");
            Core.Configuration.Config.InitConfig(new Core.Configuration.Memory.XmlDocumentFileConfigSource(Path.Combine(Path.GetTempPath(), "Config.xml")));
            var events = new EventAggregator();
            var listener = new Listener();
            events.Subscribe(listener);
            var dummyScanner = new DummyBarCodeScanner();
            var scanner = new ScannerEmulatorViewModel(events, dummyScanner);
            dummyScanner.Enable();
            Assert.True(scanner.ScannerIsOn);

            scanner.PluCodes = "5901234123457  2000000000017";
            scanner.ScanCodes();
            scanner.PluCodes = "Proszę podejść do kasy 3";
            scanner.SendBannerText();
            for (var i = 0; i < 50 && listener.Received.Count < 3; i++)
                Thread.Sleep(50);
            lock (listener.Received)
                // Published on the UI thread's queue, in no fixed order here.
                Assert.Equal(new[] { "2000000000017 scanned", "5901234123457 scanned", "Proszę podejść do kasy 3" }, listener.Received.OrderBy(r => r));
        }
    }
}
