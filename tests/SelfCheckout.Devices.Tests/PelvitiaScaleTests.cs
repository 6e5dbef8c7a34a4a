using System.Linq;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.SecurityScales;
using Xunit;

namespace SelfCheckout.Devices.Tests
{
    [Collection("Lane")]
    public class PelvitiaScaleTests
    {
        private readonly Lane lane;

        public PelvitiaScaleTests(Lane lane)
        {
            this.lane = lane;
        }

        [Fact]
        public void PelvitiaSecurityScaleAsksTheRestServiceAndGivesItsResult()
        {
            var scale = lane.Device<ISecurityScaleDevice>("PelvitiaScale");
            lane.Scoaad.WeightGrams = 640;

            Assert.Equal(640, scale.GetCurrentWeight().Weight);
            CheckItemResult check = scale.CheckItem("5901234123457", (Decimal3)2m, 320, false, false);
            Assert.Equal(OperationResponse.OperationStatusType.Success, check.Status);
            // The recorded path holds the code, 2000 for the quantity 2 and the 320 passed to the
            // call.
            Assert.Contains("/CheckItem/5901234123457/2000/2/320", lane.Scoaad.Requests);
        }
    }
}
