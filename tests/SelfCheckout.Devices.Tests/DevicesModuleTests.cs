/*
 * Checks what DevicesModule installed on the shared Lane from Lane.xml and Lane.ModifyDevice. It
 * looks at devices found by the name they provide, at the same instances among those resolved as
 * arrays of their interface, at a patched device that is present and a disabled one that is
 * absent, and at fallback mode switched on by a device that failed to be created.
 */
using System.Linq;
using Autofac;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Devices.Interfaces.Scales;
using Xunit;

namespace SelfCheckout.Devices.Tests
{
    [Collection("Lane")]
    public class DevicesModuleTests
    {
        private readonly Lane lane;

        public DevicesModuleTests(Lane lane)
        {
            this.lane = lane;
        }

        [Fact]
        public void InstallsTheListedDevicesUnderTheirInterfacesAndProvidesNames()
        {
            Assert.IsType<ScaleEmulator>(lane.Device<object>("CustomerScale"));
            Assert.IsType<SecurityScaleEmulator>(lane.Device<object>("SecurityScale"));
            // The comparison is by identity: the scale resolved through ISecurityScale[] must be
            // the very object found by name.
            Assert.Contains(lane.Container.Resolve<ISecurityScale[]>(), scale => scale == lane.Device<object>("SecurityScale"));
            Assert.Contains(lane.Container.Resolve<IBeam[]>(), beam => beam == lane.Device<IBeam>("PoleBeam"));
            Assert.Contains(lane.Container.Resolve<IBeam[]>(), beam => beam == lane.Device<IBeam>("ComAttendant"));
        }

        [Fact]
        public void AppliesTheModifyDevicePatchAndSkipsDisabledDevices()
        {
            Assert.NotNull(lane.Device<IBeam>("RossBeam"));
            Assert.Null(lane.Device<object>("DisabledScale"));
        }

        [Fact]
        public void ADeviceThatCannotBeCreatedTurnsOnFallbackMode()
        {
            Assert.Null(lane.Device<object>("BrokenDevice"));
            Assert.True(SafeModeHelper.Instance.IsFallbackModeActive);
        }
    }
}
