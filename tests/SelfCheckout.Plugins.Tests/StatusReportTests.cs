/*
 * Checks the status-report plugin end to end. Each test starts a kiosk with
 * SelfCheckout.Plugins.StatusReport, pushes scale reads into its scale monitor, then fetches the
 * report over HTTP and reads its customerScale object. The kiosk's listener is started before
 * GetReport is first called.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using Xunit;

namespace SelfCheckout.Plugins.Tests
{
    public class StatusReportTests
    {
        private static JObject GetReport(Kiosk kiosk)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.Accept] = "application/json";
                // Asks for JSON and parses the body served at the report route under the kiosk's
                // base URL. A body that is not a JSON object makes JObject.Parse throw.
                return JObject.Parse(client.DownloadString(kiosk.Url + "sco-status-report/v1/"));
            }
        }

        [Fact]
        public void ReportsTheCustomerScalesWeightAndError()
        {
            using (var kiosk = new Kiosk("SelfCheckout.Plugins.StatusReport"))
            {
                kiosk.StartListener();
                kiosk.ScaleMonitor.Push<ScaleRead>(new WeightRead(1.234m, 0.05m, WeightRead.WeighingStatus.Stable, WeightRead.UnitOfWeight.Kilogram));

                var scale = GetReport(kiosk)["customerScale"];
                // A read of 1.234 kg net and 0.05 kg tare comes back as 1234 and 50, so the report
                // gives grams.
                Assert.Equal(1234, (long)scale["netWeight"]);
                Assert.Equal(50, (long)scale["tareWeight"]);
                Assert.Null((string)scale["error"]);

                kiosk.ScaleMonitor.Push<ScaleRead>(new WeightOverloadRead("OVL"));
                Assert.Equal("WeightExceeded", (string)GetReport(kiosk)["customerScale"]["error"]);
            }
        }

        [Fact]
        public void RepeatedUnknownReadsReportATransmissionError()
        {
            using (var kiosk = new Kiosk("SelfCheckout.Plugins.StatusReport"))
            {
                kiosk.StartListener();
                // Five unknown reads in a row are still tolerated, so the error stays null.
                foreach (var i in Enumerable.Range(0, 5))
                    kiosk.ScaleMonitor.Push<ScaleRead>(new UnknownRead("?"));
                Assert.Null((string)GetReport(kiosk)["customerScale"]["error"]);

                // The sixth unknown read in a row turns the error into TransmissionError, and the
                // report's net weight drops to 0.
                kiosk.ScaleMonitor.Push<ScaleRead>(new UnknownRead("?"));
                var scale = GetReport(kiosk)["customerScale"];
                Assert.Equal("TransmissionError", (string)scale["error"]);
                Assert.Equal(0, (long)scale["netWeight"]);
            }
        }
    }
}
