using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using CashRegister.Base.Interfaces;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.DeveloperConsole.Devices;
using SelfCheckout.DeveloperConsole.Entities;
using SelfCheckout.DeveloperConsole.ViewModels;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Sensors;
using SelfCheckout.Devices.Sensors;
using SelfCheckout.Drivers.Others.Sensors;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces.Events;
using Xunit;

namespace SelfCheckout.Plugins.Tests
{
    public class DeveloperConsoleTests
    {
        [Fact]
        public void ScaleEmulatorsChangeTheEmulatedWeightAndError()
        {
            var customerScale = new ScaleEmulator();
            var customer = new ScaleEmulatorViewModel("CustomerScale", new CustomerScaleEmulatorAdapter(customerScale)) { DeltaWeight = "150" };
            customer.IncreaseWeight();
            customer.DeltaWeight = "40";
            customer.DecreaseWeight();
            Assert.Equal(110, customerScale.GetWeight());
            Assert.Equal("Weight: 110", customer.Weight);

            customer.SelectedErrorCode = ScaleErrorCode.WeightExceeded;
            Assert.Equal(ScaleErrorCode.WeightExceeded, customerScale.GetErrorCode());

            var securityScale = new SecurityScaleEmulator();
            var security = new ScaleEmulatorViewModel("SecurityScale", new SecurityScaleEmulatorAdapter(securityScale)) { DeltaWeight = "500" };
            security.IncreaseWeight();
            Assert.Equal(500, securityScale.GetWeight());
            security.SelectedErrorCode = ScaleErrorCode.TransmissionError;
            Assert.Equal(ScaleErrorCode.TransmissionError, security.SelectedErrorCode);
        }

        [Fact]
        public void SensorEmulatorSetsTheSensorsState()
        {
            var sensor = new ServiceFlapSensor { Driver = Emulator.CreateDriverEmulator<ServiceFlapState>() };
            var states = new List<ServiceFlapState>();
            sensor.Subscribe(change => states.Add(change.NewState));

            new SensorEmulatorViewModel<ServiceFlapState>("ServiceFlapSensor", (ISensorDriverStateManipulator<ServiceFlapState>)sensor.Driver).SelectedState = ServiceFlapState.Opened;
            Assert.Equal(ServiceFlapState.Opened, states[states.Count - 1]);
        }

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

        [Fact]
        public void ProfileFileLoads()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<Profile><Login>kierownik</Login><Password>1234</Password><BarcodeLoginId>99001</BarcodeLoginId>" +
                                    "<PluCodes><Code>5901234123457</Code><Code>20001</Code></PluCodes></Profile>");
            var profile = new DeveloperConsoleProfile();
            profile.LoadProfile(file);
            Assert.Equal("kierownik", profile.Login);
            Assert.Equal("1234", profile.Password);
            Assert.Equal("99001", profile.BarcodeLoginId);
            Assert.Equal(new[] { "5901234123457", "20001" }, profile.PluCodes);
        }
    }
}
