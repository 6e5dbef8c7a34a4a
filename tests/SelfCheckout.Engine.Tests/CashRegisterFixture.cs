/*
 * Picks a free loopback port, writes a copy of the output folder's Config.xml with each {port}
 * replaced by that port, loads the copy as the global configuration, and starts the cash register
 * host on the same port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Core.Configuration;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    // The stand-in cash register on a free port of 127.0.0.1, and a Config.xml pointing at it.
    public class CashRegisterFixture : IDisposable
    {
        public CashRegisterHost.CashRegisterHost Host { get; }

        public CashRegisterFixture()
        {
            // Port 0 lets the system choose a free port. The probe is stopped before the host
            // binds, so the port is only known to be free at that moment.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string config = Path.Combine(Path.GetTempPath(), $"sco-engine-{port}.xml");
            File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml")).Replace("{port}", port.ToString()));
            Config.InitConfig(new Core.Configuration.Memory.XmlDocumentFileConfigSource(config));

            Host = new CashRegisterHost.CashRegisterHost("127.0.0.1", port);
            Host.Start();
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    /// <summary>
    /// Every test class marked with the "cash register" collection shares this one fixture, and so
    /// the same host and port.
    /// </summary>
    [CollectionDefinition("cash register")]
    public class CashRegisterCollection : ICollectionFixture<CashRegisterFixture>
    {
    }
}
