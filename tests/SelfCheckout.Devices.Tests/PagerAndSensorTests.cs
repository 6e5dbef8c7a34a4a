using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Core.Resources;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.Sensors;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using Stubs.DevicesSim;
using Xunit;

namespace SelfCheckout.Devices.Tests
{
    [Collection("Lane")]
    public class PagerAndSensorTests
    {
        private readonly Lane lane;

        public PagerAndSensorTests(Lane lane)
        {
            this.lane = lane;
        }

        [Fact]
        public void PagerSendsTheSignalMappedToAMonitoredAlertOnly()
        {
            PagerManager.Instance.Notify(new Alert("ScannerError", MultiLangStringEmpty.Value, DateTime.Now));
            PagerManager.Instance.Notify(new Alert("AssistanceRequested", MultiLangStringEmpty.Value, DateTime.Now));

            // Two alerts yield only two lines, CLEAR and one BEEP, so one of the alerts sends no
            // signal.
            Assert.Equal(new[] { "CLEAR", "BEEP 2 A 5 1E F 3" }, Lane.Await(() => lane.Pager.Received, r => r.Length >= 2));
        }

        [Fact]
        public void ServiceFlapSensorReportsTheFlapOpeningOnItsSerialLine()
        {
            var sensor = lane.Device<ISensor<ServiceFlapState>>("ServiceFlapSensor");
            // Subscribing before the flip makes sure the first change is caught; no change within
            // 5 s faults the task.
            var change = sensor.FirstAsync().Timeout(TimeSpan.FromSeconds(5)).ToTask();

            // Setting the lines file to false is reported as the flap opening.
            FlapSensor.Set(Path.Combine(lane.Dir, "lines"), false);

            Assert.Equal(ServiceFlapState.Opened, change.Result.NewState);
            Assert.Equal(ServiceFlapState.Closed, change.Result.OldState);
        }
    }
}
