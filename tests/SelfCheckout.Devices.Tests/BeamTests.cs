using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Core.Configuration.Memory;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Beams;
using Xunit;

namespace SelfCheckout.Devices.Tests
{
    [Collection("Lane")]
    public class BeamTests
    {
        private readonly Lane lane;

        public BeamTests(Lane lane)
        {
            this.lane = lane;
        }

        [Fact]
        public void RossTowerGetsColourWordsBlinkSuffixAndClear()
        {
            IBeam beam = lane.Device<IBeam>("RossBeam");
            beam.TurnOn(BeamColor.Red);
            beam.Blink(BeamColor.Green, 500);
            beam.TurnOff(BeamColor.All);

            // Await waits for three lines, then the whole list must match, so any extra line sent
            // in between fails the test.
            Assert.Equal(new[] { "RED", "GREEN1", "CLEAR" }, Lane.Await(() => lane.Ross.Received, r => r.Length >= 3));
        }

        [Fact]
        public void MerkelTowerGetsRgbLevels()
        {
            IBeam beam = lane.Device<IBeam>("MerkelBeam");
            beam.TurnOn(BeamColor.Red);
            beam.Blink(BeamColor.Orange, 500);
            beam.TurnOff(BeamColor.Red);

            // Orange blinks as R255G165B000, and turning off only Red still sends all three levels
            // at zero.
            Assert.Equal(new[] { "R255G000B000", "R255G165B000", "R000G000B000" }, Lane.Await(() => lane.Merkel.Received, r => r.Length >= 3));
        }

        [Fact]
        public void PatliteTowerGetsTowerPatternsAndResetThroughItsLibrary()
        {
            IBeam beam = lane.Device<IBeam>("PatliteBeam");
            beam.TurnOn(BeamColor.Red);
            beam.Blink(BeamColor.Green, 500);
            beam.TurnOff(BeamColor.All);

            // The log also holds other lights' calls and earlier tower calls, so only tower and
            // reset calls are kept and the last three compared.
            string[] calls = lane.LightCalls().Where(c => c.StartsWith("UPT_SetTower") || c == "UPT_Reset").ToArray();
            Assert.Equal(new[] { "UPT_SetTower 1 0 0 0 0", "UPT_SetTower 1 0 3 0 0", "UPT_Reset" }, calls.Skip(calls.Length - 3));
        }

        [Fact]
        public void WintecIndicatorSetsItsLampsAndBlinks()
        {
            IBeam beam = lane.Device<IBeam>("WintecIndicator");
            beam.TurnOn(BeamColor.Red);
            // Each step waits for its own lamp call before the next, so the blink's call is told
            // apart from the steady one.
            Assert.Contains("SetIndicatorLamp 1 0 0", Lane.Await(lane.LightCalls, c => c.Contains("SetIndicatorLamp 1 0 0")));

            beam.Blink(BeamColor.Green, 100);
            Assert.Contains("SetIndicatorLamp 1 0 1", Lane.Await(lane.LightCalls, c => c.Contains("SetIndicatorLamp 1 0 1")));

            beam.TurnOff(BeamColor.All);
            // Turning off All must leave the all-off call as the log's last line.
            Assert.Equal("SetIndicatorLamp 0 0 0", Lane.Await(lane.LightCalls, c => c.Last() == "SetIndicatorLamp 0 0 0").Last());
        }

        [Fact]
        public void LedPoleSwitchesItsDiodesAndPassesDirectCommands()
        {
            IBeam beam = lane.Device<IBeam>("PoleBeam");
            // The driver is reached through the beam's Driver property by reflection, because
            // IBeam does not expose it.
            var driver = (IAllowDirectCommunication)beam.GetType().GetProperty("Driver").GetValue(beam);
            // SendCommand runs on a pool task, so a missing reply fails after 5 s instead of
            // hanging the test.
            Assert.True(Task.Run(() => driver.SendCommand("VER")).Wait(5000), "the direct command got no reply");

            beam.TurnOn(BeamColor.Red);
            beam.TurnOff(BeamColor.Red);
            beam.Blink(BeamColor.Green, 100);
            // Seeing LED03OFF twice shows the green blink has toggled; turning off All afterwards
            // stops the blinking before the shared lane moves on.
            string[] received = Lane.Await(() => lane.Pole.Received, r => r.Count(line => line == "LED03OFF") >= 2);
            beam.TurnOff(BeamColor.All);

            // The first four lines are the direct command, red on, red off and the first green on.
            Assert.Equal(new[] { "VER", "LED01ON", "LED01OFF", "LED03ON" }, received.Take(4));
        }

        [Fact]
        public void ComAttendantNotifierClearsThenLightsItsLeds()
        {
            IBeam beam = lane.Device<IBeam>("ComAttendant");
            beam.TurnOn(BeamColor.Red);
            beam.TurnOff(BeamColor.Red);

            // The notifier sends CLEAR first, then one line for each LED L09 to L12 with the
            // colour, then the same four at 000000 to turn them off.
            Assert.Equal(
                new[] { "CLEAR", "L09=FF0000", "L10=FF0000", "L11=FF0000", "L12=FF0000", "L09=000000", "L10=000000", "L11=000000", "L12=000000" },
                Lane.Await(() => lane.ComAttendant.Received, r => r.Length >= 9));

            beam.TurnOn(BeamColor.Red);
            beam.TurnOff(BeamColor.All);
            // Twenty-five lines have arrived by now; skipping 21 leaves the last four, which
            // turning off All must leave at 000000.
            Assert.Equal(
                new[] { "L09=000000", "L10=000000", "L11=000000", "L12=000000" },
                Lane.Await(() => lane.ComAttendant.Received, r => r.Length >= 25).Skip(21));
        }

        [Fact]
        public void PelvitiaLightPoleCallsTheRestService()
        {
            IBeam beam = lane.Device<IBeam>("PelvitiaBeam");
            beam.TurnOn(BeamColor.Green);
            beam.TurnOff(BeamColor.Green);

            // Green on asks for SwitchOn with 4/0/0, and turning it off sends SwitchOff followed
            // by SwitchOn with all zeros.
            Assert.Equal(
                new[] { "/SwitchOn/PelvitiaBeam/4/0/0", "/SwitchOff/PelvitiaBeam", "/SwitchOn/PelvitiaBeam/0/0/0" },
                Lane.Await(() => lane.Scoaad.Requests.Where(r => r.Contains("Switch")).ToArray(), r => r.Length >= 3));
        }

        [Fact]
        public void PelvitiaLightPoleGoesOnWithItsCommandsWhenTheServiceLeavesOneUnanswered()
        {
            // Port 0 lets the system pick a free port. The accept loop keeps every connection open
            // and never writes a reply.
            var service = new TcpListener(IPAddress.Loopback, 0);
            service.Start();
            var connections = new List<TcpClient>();
            Task.Run(() =>
            {
                while (true)
                {
                    TcpClient client = service.AcceptTcpClient();
                    // Locked because the test thread counts the list while the loop adds to it.
                    lock (connections) connections.Add(client);
                }
            });
            // The device is pointed at this listener with a 500 ms response timeout.
            File.WriteAllText("SilentPelvitia.xml", $"<Device><Provides>SilentPelvitia</Provides><ScoaadRestServiceUrl>http://127.0.0.1:{((IPEndPoint)service.LocalEndpoint).Port}/</ScoaadRestServiceUrl>" +
                "<TimeoutToCheckForResponse>500</TimeoutToCheckForResponse></Device>");
            // The device type is created by name through its non-public constructor and is not
            // installed through DevicesModule.
            var beam = (IBeam)Activator.CreateInstance(typeof(DevicesModule).Assembly.GetType("SelfCheckout.Devices.Beams.BeamPelvitiaRestDevice"), true);
            beam.Init(new XmlDocumentFileConfigSource("SilentPelvitia.xml").Root);
            try
            {
                beam.TurnOn(BeamColor.Green);
                beam.TurnOff(BeamColor.Green);

                // A second connection shows the off command went out even though the on request
                // was left unanswered.
                Assert.Equal(2, Lane.Await(() => { lock (connections) return connections.Count; }, n => n >= 2));
            }
            finally
            {
                // The device is disposed before the listener stops, then the kept connections are
                // closed.
                beam.Dispose();
                service.Stop();
                lock (connections) connections.ForEach(c => c.Close());
            }
        }
    }
}
