/*
 * Walks a device through the site-management client. Site data comes first because the device GUID
 * is computed from the register number and the site id. A listener subclass fixes the application
 * and device ids used for manifest processing and signals when a pass is done; Run waits on that
 * signal before stopping threads and sending reports. The request schedule is only queried for its
 * next run time and is not started.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Core.Ixbetor;
using Core.Ixbetor.Contract;
using Core.Ixbetor.Entities;
using Core.Ixbetor.Providers;
using Core.Ixbetor.Schedule;
using Core.Ixbetor.Services;
using Core.Ixbetor.SiteManagement.Integration;
using Core.Ixbetor.SiteManagement.Integration.Services;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Ixbetor.SiteManagement.MessageUtils.Ping;
using Core.Ixbetor.SiteManagement.MessageUtils.Versions;
using Core.Multithreading;
using Core.Networking.Rest;

namespace Examples
{
    // ixbetor <server url> <application id> <cash register number>: talks to a site-management server (the stand-in
    // in stubs/SiteManagement): prints the site data and the device GUID, lets a listener process this device's
    // manifests (reading the files they name), sends a compressed Ping and an ApplicationVersion report of this
    // program's libraries, and prints when the next scheduled request (08:00-20:00, every 30 minutes) runs.
    static class Ixbetor
    {
        // The host's parts: how it names devices, what it does with a manifest, how it sends reports and when it
        // asks for manifests.
        class DeviceIdProvider : IIxbetorDeviceIdProvider
        {
            /// <summary>
            /// e.g. type "Scale" with params "COM1" gives "Scale-COM1".
            /// </summary>
            public string GetId(string deviceType, string deviceParams) { return deviceType + "-" + deviceParams; }
        }

        class PrintingManifestProcessor : IIxbetorManifestProcessor
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            /// <summary>
            /// Returns true for every manifest, so this processor takes each one the service
            /// offers.
            /// </summary>
            public bool CanProcessManifest(IxbetorManifest manifest) { return true; }

            public void Process(IxbetorManifest manifest)
            {
                Console.WriteLine("manifest {0}", manifest.Id);
                // Each File element's id attribute names the content to fetch; only the content's
                // length is printed.
                foreach (XElement file in manifest.Document.Root.Elements("File"))
                    Console.WriteLine("  file {0}: {1} bytes", (string)file.Attribute("id"), manifest.GetFileContent((string)file.Attribute("id")).Length);
            }
        }

        /// <summary>
        /// Adapts the integration service to the interface ApplicationVersionSender takes, passing
        /// each report on unchanged.
        /// </summary>
        class IxbetorService : IIxbetorService
        {
            readonly IIxbetorIntegrationService integration;
            public IxbetorService(IIxbetorIntegrationService integration) { this.integration = integration; }
            public void SendMessage(ReportMessageData reportMessageData) { integration.SendMessage(reportMessageData); }
        }

        class Listener : IxbetorListener
        {
            readonly string applicationId, deviceId;
            public readonly ManualResetEvent Passed = new ManualResetEvent(false);

            public Listener(IIxbetorIntegrationService service, string applicationId, string deviceId) : base(service)
            {
                this.applicationId = applicationId;
                this.deviceId = deviceId;
            }

            protected override void ProcessIxbetorManifests(IIxbetorIntegrationService service, IIxbetorManifestProcessor processor)
            {
                service.ProcessIxbetorManifests(applicationId, deviceId, processor);
                // Set only after the service call returns, so Run's wait ends once a whole pass
                // has run. If the call throws, the event stays unset.
                Passed.Set();
            }
        }

        public static int Run(string[] args)
        {
            var client = RestServiceClient.Create<ISiteManagementService>(args[0], new SiteManagementServiceTrafficMonitor());
            var service = new IxbetorIntegrationService(client, new DeviceIdProvider());
            SiteData site = service.GetIxbetorSiteData();
            Console.WriteLine("site {0}, installation {1}", site.SiteId, site.InstallationGuid);
            string deviceId = new CashRegisterDeviceGuidCalculator().GetDeviceGuid(args[2], site.SiteId).ToString();
            Console.WriteLine("device GUID " + deviceId);

            var listener = new Listener(service, args[1], deviceId);
            listener.RegisterManifestProcessor(new PrintingManifestProcessor());
            listener.SignalRequest();
            // Run carries on after at most ten seconds, whether or not a pass has finished.
            listener.Passed.WaitOne(10000);
            // ThreadManager gets one second to stop its threads before the reports are sent.
            ThreadManager.Instance.StopAllThreads(1000);

            var reports = new ReportMessageDataFactory(new ReportMessageData { SiteId = site.SiteId, AgentName = "Examples", AgentVersionString = "1.0" });
            new PingMessageUtil(reports).SendMessageIfNecessary(m => service.SendMessage(m, true));
            // Version files are found with the Core.*.dll pattern in the program's base directory.
            new ApplicationVersionSender(new IxbetorService(service),
                new ApplicationVersionFileListProvider(new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Core.*.dll") }),
                new Guid("0E5A4B5C-1D2E-4F30-8A41-5B6C7D8E9F01"), "Examples", "1.0.0").SendVersionToIxbetor();

            // Requests run from 08:00 to 20:00 every 30 minutes. Only the next time after the
            // current local time is computed.
            var schedule = new IxbetorRequestSchedule { StartTime = new TimeSpan(8, 0, 0), EndTime = new TimeSpan(20, 0, 0), MinuteSpan = 30 };
            DateTime now = DateTime.Now;
            Console.WriteLine("next scheduled run after {0:yyyy-MM-dd HH:mm}: {1:yyyy-MM-dd HH:mm}", now,
                new NextScheduleRunTimeProvider(schedule).GetNextScheduledRunTime(now));
            return 0;
        }
    }
}
