using System.Linq;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.SecurityScales;
using Xunit;

namespace SelfCheckout.Devices.Tests
{
    [Collection("Lane")]
    public class EmulatorAndRestTests
    {
        private readonly Lane lane;

        public EmulatorAndRestTests(Lane lane)
        {
            this.lane = lane;
        }

        [Fact]
        public void ScaleEmulatorIsTheRegisteredCustomerScaleAndTakesWeightAndErrors()
        {
            var emulator = lane.Device<ScaleEmulator>("CustomerScale");
            emulator.IncrementWeight(125);
            Assert.Equal(125, ScaleHolder.Instance.GetWeight());

            emulator.SetErrorCode(ScaleErrorCode.ScaleMalfunction);
            Assert.False(ScaleHolder.Instance.Weight());
            emulator.SetErrorCode(ScaleErrorCode.NoError);
        }

        [Fact]
        public void SecurityScaleEmulatorWeighsTaresAndFails()
        {
            var emulator = lane.Device<SecurityScaleEmulator>("SecurityScale");
            emulator.IncrementWeight(300);
            Assert.Equal(300, emulator.Tare());
            Assert.Equal(0, emulator.GetWeight());

            emulator.SetErrorCode(ScaleErrorCode.ScaleMalfunction);
            Assert.Equal(ScaleErrorCode.ScaleMalfunction, Assert.Throws<ScaleException>(() => emulator.GetWeight()).ErrorCode);
            emulator.SetErrorCode(ScaleErrorCode.NoError);
        }

        [Fact]
        public void PelvitiaSecurityScaleAsksTheRestServiceAndGivesItsResult()
        {
            var scale = lane.Device<ISecurityScaleDevice>("PelvitiaScale");
            lane.Scoaad.WeightGrams = 640;

            Assert.Equal(640, scale.GetCurrentWeight().Weight);
            CheckItemResult check = scale.CheckItem("5901234123457", (Decimal3)2m, 320, false, false);
            Assert.Equal(OperationResponse.OperationStatusType.Success, check.Status);
            Assert.Contains("/CheckItem/5901234123457/2000/2/320", lane.Scoaad.Requests);
        }
    }
}
