/*
 * Runs the device communication console plug-in over a pseudo-terminal pair made by socat. One end
 * is the test device's port, and a LedPole reads the other end. The test sends PING through the
 * device's communication view model and checks that the pole received it and that the reply
 * reached the response list. The socat process is killed in finally, whether or not the assertions
 * pass.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using CashRegister.Base.Interfaces;
using DeviceCommunication.TestDevices;
using DeviceCommunication.ViewModels;
using SelfCheckout.Devices;
using Stubs.DevicesSim;
using Xunit;

namespace SelfCheckout.Plugins.Tests
{
    public class DeviceCommunicationTests
    {
        /// <summary>
        /// Written to the working folder as Devices.xml: a scale emulator and the test device,
        /// whose driver's port is the pty/test link that socat creates.
        /// </summary>
        private const string Devices = @"<Devices>
  <Device classname='SelfCheckout.Devices.ScaleEmulator' assembly='SelfCheckout.Devices'><Provides>CustomerScale</Provides></Device>
  <Device classname='DeviceCommunication.TestDevices.TestDevice' assembly='SelfCheckout.DeviceCommunicationConsole'>
    <Provides>TestDevice</Provides>
    <Driver classname='DeviceCommunication.TestDevices.TestDriver' assembly='SelfCheckout.DeviceCommunicationConsole'>
      <Port classname='Stubs.SerialPorts.PollingSerialPort' assembly='PollingSerialPort'><PortName>pty/test</PortName></Port>
    </Driver>
  </Device>
</Devices>";

        [Fact]
        public void SendsACommandToAnInstalledDevice()
        {
            Process socat = null;
            var pole = new LedPole();
            try
            {
                // The lambda runs inside the Kiosk constructor after the current directory has
                // moved to a fresh temporary folder, so the pty folder, the socat links and
                // Devices.xml all land in that folder.
                using (var kiosk = new Kiosk(builder =>
                {
                    Directory.CreateDirectory("pty");
                    socat = Process.Start("socat", "pty,raw,echo=0,link=pty/test pty,raw,echo=0,link=pty/test.peer");
                    // Process.Start returns before socat has made its links, so this waits up to
                    // 50 × 100 ms = 5 s for the peer link before the pole opens it.
                    for (var i = 0; i < 50 && !File.Exists("pty/test.peer"); i++)
                        Thread.Sleep(100);
                    pole.Start("pty/test.peer");
                    File.WriteAllText("Devices.xml", Devices);
                    builder.RegisterModule<DevicesModule>();
                }, "SelfCheckout.DeviceCommunicationConsole"))
                {
                    // Single requires exactly one TestDevice among the registered devices.
                    var testDevice = kiosk.Container.Resolve<IEnumerable<IDevice>>().OfType<TestDevice>().Single();
                    var device = new DeviceViewModel(testDevice, testDevice.Driver).CommunicationViewModel;
                    device.Send("PING\r\n");
                    // Polls up to 5 s for the first reply; if none arrives, indexing
                    // ResponseList[0] below throws.
                    for (var i = 0; i < 50 && device.ResponseList.Count == 0; i++)
                        Thread.Sleep(100);
                    // The pole's Received holds PING without the CR LF that was sent, while the
                    // device's response keeps its trailing CR.
                    Assert.Equal(new[] { "PING" }, pole.Received);
                    Assert.Equal("RET:OK\r", device.ResponseList[0].Text);
                }
            }
            finally
            {
                socat?.Kill();
            }
        }
    }
}
