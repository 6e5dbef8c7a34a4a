using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Threading;
using Autofac;
using Core.Configuration;
using Core.Configuration.Memory;
using SelfCheckout.Devices;
using Stubs.DevicesSim;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelfCheckout.Devices.Tests
{
    /// <summary>
    /// One lane as the program starts it: Lane.xml as Devices.xml and Lane.ModifyDevice in the working folder,
    /// DevicesModule installing them, each serial driver on a socat pty whose far end a stand-in device holds.
    /// </summary>
    public class Lane : IDisposable
    {
        /// <summary>
        /// The socat processes started by Pair; Dispose kills them.
        /// </summary>
        private readonly List<Process> socats = new List<Process>();

        public Lane()
        {
            string bin = Path.GetDirectoryName(typeof(Lane).Assembly.Location);
            // A random folder under the temp path gets a pty subfolder for the serial links, and
            // Dir is the random folder itself.
            Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "pty")).Parent.FullName;
            // Relative paths from here on, such as Config.xml, Devices.xml and the tests' own XML
            // files, resolve inside Dir.
            Environment.CurrentDirectory = Dir;
            // The flap lines file starts set to true, the state the sensor test later sees
            // reported as Closed.
            FlapSensor.Set("lines", true);
            // Both variables point at files inside Dir; LightCalls reads the lights log named
            // here.
            Environment.SetEnvironmentVariable("PTYSHIM_LINES", Path.Combine(Dir, "lines"));
            Environment.SetEnvironmentVariable("LIGHTDLLS_LOG", Path.Combine(Dir, "lights.log"));

            Ross = Pair("ross", new LineLogger());
            Merkel = Pair("merkel", new LineLogger());
            Pager = Pair("pager", new LineLogger());
            ComAttendant = Pair("comattendant", new LineLogger());
            Pole = Pair("pole", new LedPole());
            Zot8 = Pair("zot8", new Zot8Scale { WeightGrams = 2350 });
            Shekel = Pair("shekel", new ShekelScale { WeightKg = 1.25m });
            S373 = Pair("s373", new S373Scale { NetKg = 1.25m });
            Pair<Device>("flap", null);

            // Ports from 20000 to 59999 are drawn until the service starts; a taken port throws
            // SocketException and the loop draws again.
            for (var random = new Random(); Scoaad == null;)
            {
                try
                {
                    Scoaad = new ScoaadService(random.Next(20000, 60000));
                }
                catch (SocketException)
                {
                    // Port taken; try another.
                }
            }

            File.WriteAllText("Config.xml", "<Config><Parameters /></Config>");
            Config.InitConfig(new XmlDocumentFileConfigSource("Config.xml"));
            File.WriteAllText("Devices.xml", File.ReadAllText(Path.Combine(bin, "Lane.xml")).Replace("{url}", Scoaad.Url));
            File.Copy(Path.Combine(bin, "Lane.ModifyDevice"), "Lane.ModifyDevice");

            // The drivers' ConcurrencyProvider takes the installing thread's dispatcher, as under the WPF program.
            Dispatcher.CurrentDispatcher.ToString();
            // Building the container runs DevicesModule, which creates and installs the devices.
            var builder = new ContainerBuilder();
            builder.RegisterModule<DevicesModule>();
            Container = builder.Build();
        }

        public string Dir { get; }

        public IContainer Container { get; }

        public LineLogger Ross { get; }

        public LineLogger Merkel { get; }

        public LineLogger Pager { get; }

        public LineLogger ComAttendant { get; }

        public LedPole Pole { get; }

        public Zot8Scale Zot8 { get; }

        public ShekelScale Shekel { get; }

        public S373Scale S373 { get; }

        public ScoaadService Scoaad { get; }

        public T Device<T>(string provides)
        {
            // Looks the name up in the program's global device registry and casts the result; the
            // module tests expect null for a disabled device or one that failed to be created.
            return (T)global::CashRegister.Engine.Devices.Devices.Instance[provides];
        }

        /// <summary>Waits up to 5 s for the stand-in (or file) to have got what the test expects.</summary>
        public static T Await<T>(Func<T> read, Func<T, bool> done)
        {
            T value = read();
            // At most 50 re-reads 100 ms apart. The last value is returned even when done is still
            // false, so the caller's assert fails on it.
            for (int i = 0; i < 50 && !done(value); i++)
            {
                Thread.Sleep(100);
                value = read();
            }
            return value;
        }

        public string[] LightCalls()
        {
            string log = Path.Combine(Dir, "lights.log");
            // Empty until some library call has written the log.
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        public T Pair<T>(string name, T device) where T : Device
        {
            string link = Path.Combine(Dir, "pty", name);
            socats.Add(Process.Start("socat", $"pty,raw,echo=0,link={link} pty,raw,echo=0,link={link}.peer"));
            for (int i = 0; i < 50 && !File.Exists(link + ".peer"); i++)
            {
                Thread.Sleep(100);
            }
            // A null device leaves the peer end unopened.
            device?.Start(link + ".peer");
            return device;
        }

        public void Dispose()
        {
            Scoaad.Dispose();
            socats.ForEach(s => s.Kill());
        }
    }

    /// <summary>
    /// Makes one Lane per collection, shared by every test class marked with the Lane collection.
    /// </summary>
    [CollectionDefinition("Lane")]
    public class LaneCollection : ICollectionFixture<Lane>
    {
    }
}
