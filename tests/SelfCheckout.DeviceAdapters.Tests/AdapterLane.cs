using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using Core.Configuration.Memory;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Engine.Interfaces.Events;
using Stubs.DevicesSim;
using Stubs.ScannerScales;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelfCheckout.DeviceAdapters.Tests
{
    /// <summary>
    /// The SelfCheckout.Engine device adapters as the program starts them: Adapters.xml as Devices.xml in the working folder,
    /// DevicesModule installing them, Caliburn's IoC and event aggregator from the container, each serial driver
    /// on a socat pty whose far end a stand-in device holds, the NFC reader and PC speaker on their native stand-ins.
    /// </summary>
    public class AdapterLane : IDisposable, IHandle<BarcodeEnteredEvent>
    {
        private readonly List<Process> socats = new List<Process>();

        public AdapterLane()
        {
            string bin = Path.GetDirectoryName(typeof(AdapterLane).Assembly.Location);
            // Creates <temp>/<random>/pty in one call and keeps its parent as Dir.
            Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "pty")).Parent.FullName;
            Environment.CurrentDirectory = Dir;
            Environment.SetEnvironmentVariable("BEEP_LOG", Path.Combine(Dir, "beep.log"));
            Environment.SetEnvironmentVariable("WINSCARD_CARD", Path.Combine(Dir, "card"));

            Ds980 = Pair("ds980", new Ds980Scale());
            Medesa = Pair("medesa", new CasScale());
            Scanner = Pair("scanner", new SerialScanner());
            DataLogic = Pair("datalogic", new DataLogicScannerScale());

            // The only setting is one barcode add-on pattern with escaped named groups: a 15-digit
            // scan of 977, ten digits and two digits splits into a 13-digit main code and a
            // 2-digit addon.
            File.WriteAllText("Config.xml", @"<Config><Parameters /><BarcodeAddonRegexps><Regex>^(?&lt;main&gt;977\d{10})(?&lt;addon&gt;\d{2})$</Regex></BarcodeAddonRegexps></Config>");
            Config.InitConfig(new XmlDocumentFileConfigSource("Config.xml"));
            File.Copy(Path.Combine(bin, "Adapters.xml"), "Devices.xml");

            var builder = new ContainerBuilder();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterModule<DevicesModule>();
            Container = builder.Build();
            // Caliburn's IoC resolves from this container and ignores the key.
            IoC.GetInstance = (type, key) => Container.Resolve(type);
            // Subscribing routes each BarcodeEnteredEvent published on the aggregator to Handle.
            Container.Resolve<IEventAggregator>().Subscribe(this);
        }

        public string Dir { get; }

        public IContainer Container { get; }

        public Ds980Scale Ds980 { get; }

        public CasScale Medesa { get; }

        public SerialScanner Scanner { get; }

        public DataLogicScannerScale DataLogic { get; }

        /// <summary>
        /// A BlockingCollection lets a test block on Take or TryTake until the next scan arrives.
        /// </summary>
        public BlockingCollection<BarcodeEnteredEvent> Scans { get; } = new BlockingCollection<BarcodeEnteredEvent>();

        public void Handle(BarcodeEnteredEvent message)
        {
            Scans.Add(message);
        }

        public T Device<T>(string provides)
        {
            // Looks the device up by the name it provides in the devices registry and casts it; a
            // wrong T throws InvalidCastException.
            return (T)global::CashRegister.Engine.Devices.Devices.Instance[provides];
        }

        /// <summary>The installed scale whose driver is of the named type (only the first scale registers by name).</summary>
        public IScale Scale(string driverType)
        {
            // Reads each scale's Driver property by reflection; Single throws if no scale, or more
            // than one, has a driver of that type.
            return Container.Resolve<IEnumerable<IScale>>().Single(s => s.GetType().GetProperty("Driver").GetValue(s).GetType().Name == driverType);
        }

        public T Pair<T>(string name, T device) where T : Device
        {
            string link = Path.Combine(Dir, "pty", name);
            socats.Add(Process.Start("socat", $"pty,raw,echo=0,link={link} pty,raw,echo=0,link={link}.peer"));
            // Waits up to about five seconds for socat to create the peer link, then starts the
            // device whether or not it exists.
            for (int i = 0; i < 50 && !File.Exists(link + ".peer"); i++)
            {
                Thread.Sleep(100);
            }
            device.Start(link + ".peer");
            return device;
        }

        public void Dispose()
        {
            socats.ForEach(s => s.Kill());
        }
    }

    [CollectionDefinition("AdapterLane")]
    public class AdapterLaneCollection : ICollectionFixture<AdapterLane>
    {
    }
}
