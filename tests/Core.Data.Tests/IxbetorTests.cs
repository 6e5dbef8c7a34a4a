using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Core.Ixbetor.Contract;
using Core.Ixbetor.Entities;
using Core.Ixbetor.Schedule;
using Core.Ixbetor.Services;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Networking.Rest;
using Newtonsoft.Json.Linq;
using SiteManagement.StandIn;
using Xunit;

namespace Core.Data.Tests
{
    public class IxbetorTests : IIxbetorManifestProcessor, IDisposable
    {
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "ixbetor-" + Guid.NewGuid());
        readonly SiteManagementServer server;
        readonly IxbetorIntegrationService service;

        public IxbetorTests()
        {
            Directory.CreateDirectory(Path.Combine(dataDir, "manifests"));
            Directory.CreateDirectory(Path.Combine(dataDir, "files"));
            // Site data that GetIxbetorSiteData returns.
            File.WriteAllText(Path.Combine(dataDir, "site.json"), "{\"SiteId\":\"AB12\",\"InstallationGuid\":\"G-1\"}");
            // Three SCO manifests: "ok" for device D1 with one file, "bad" with no device, "other"
            // for D2; only the first two get a status for D1.
            File.WriteAllText(Path.Combine(dataDir, "manifests", "1.xml"), "<Manifest id='ok' application='SCO' device='D1'><File id='f' /></Manifest>");
            File.WriteAllText(Path.Combine(dataDir, "manifests", "2.xml"), "<Manifest id='bad' application='SCO' />");
            File.WriteAllText(Path.Combine(dataDir, "manifests", "3.xml"), "<Manifest id='other' application='SCO' device='D2' />");
            // Process checks that all 40000 bytes come through.
            File.WriteAllBytes(Path.Combine(dataDir, "files", "f"), new byte[40000]);
            // Port 0 lets the OS pick a free port, which is released for the server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = new SiteManagementServer(dataDir);
            server.Start(port);
            service = new IxbetorIntegrationService(
                RestServiceClient.Create<ISiteManagementService>("http://127.0.0.1:" + port + "/"), null);
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(dataDir, true);
        }

        public bool CanProcessManifest(IxbetorManifest manifest) { return true; }

        /// <summary>
        /// An exception thrown here is posted as a Failed status and does not stop the run, as the
        /// statuses in the first test show.
        /// </summary>
        public void Process(IxbetorManifest manifest)
        {
            if (manifest.Id == "bad")
                throw new InvalidOperationException("broken manifest");
            Assert.Equal(40000, manifest.GetFileContent("f").Length);
        }

        JObject[] Received(string kind)
        {
            // Each file holds one JSON message; sorting by file name keeps the order stable.
            return Directory.GetFiles(Path.Combine(dataDir, "received"), kind + "-*").OrderBy(f => f)
                .Select(f => JObject.Parse(File.ReadAllText(f))).ToArray();
        }

        [Fact]
        public void DeviceManifestsAreProcessedAndTheirStatusPosted()
        {
            service.ProcessIxbetorManifests("SCO", "D1", this);

            // "ok" completes and "bad" fails; "other", meant for D2, gets no status.
            Assert.Equal(new[] { "ok:Completed", "bad:Failed" },
                Received("status").Select(s => s["manifestId"] + ":" + s["status"]));
            Assert.All(Received("status"), s => Assert.Equal("D1", (string)s["deviceGuid"]));
            Assert.Equal("AB12", service.GetIxbetorSiteData().SiteId);
        }

        [Fact]
        public void CompressedReportMessageReachesTheServer()
        {
            // The second argument asks for compression; the file the server stores still holds the
            // type and content as plain XML.
            service.SendMessage(new ReportMessageData { MessageType = "Ping", SiteId = "AB12", ReportContent = "<Up />" }, true);

            string message = File.ReadAllText(Directory.GetFiles(Path.Combine(dataDir, "received")).Single());
            Assert.Contains("<Type>Ping</Type>", message);
            Assert.Contains("<Up />", message);
        }

        [Fact]
        public void NextRunIsInsideTheDailyWindow()
        {
            // Runs are allowed from 08:00 to 20:00, every 30 minutes.
            var provider = new NextScheduleRunTimeProvider(new IxbetorRequestSchedule
                { StartTime = TimeSpan.FromHours(8), EndTime = TimeSpan.FromHours(20), MinuteSpan = 30 });
            var day = new DateTime(2026, 12, 18);

            // 06:00 and 07:00 fall before the window and give 08:00; 09:00 gives 09:30; 21:00 is
            // past the end, so the run moves to 08:00 the next day.
            Assert.Equal(day.AddHours(8), provider.GetNextScheduledRunTime(day.AddHours(6)));
            Assert.Equal(day.AddHours(8), provider.GetNextScheduledRunTime(day.AddHours(7)));
            Assert.Equal(day.AddHours(9.5), provider.GetNextScheduledRunTime(day.AddHours(9)));
            Assert.Equal(day.AddDays(1).AddHours(8), provider.GetNextScheduledRunTime(day.AddHours(21)));
        }

        [Fact]
        public void DeviceGuidIsMadeOfRegisterAndSiteNumbers()
        {
            var calculator = new CashRegisterDeviceGuidCalculator();

            // A fixed Guid is expected for register "12" at site "AB12", while the six-character
            // site "ABCDE1" is refused with an ArgumentException.
            Assert.Equal(new Guid("43415348-5245-4700-0012-414200000012"), calculator.GetDeviceGuid("12", "AB12"));
            Assert.Throws<ArgumentException>(() => calculator.GetDeviceGuid("12", "ABCDE1"));
        }
    }
}
