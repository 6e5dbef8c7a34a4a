using System;
using System.IO;
using System.Threading;
using CashRegister.Base.Interfaces;
using Core.Configuration.Memory;
using Core.Plugins;
using SelfCheckout.Devices.Interfaces.Scales;
using Stubs.DevicesSim;
using Xunit;

namespace SelfCheckout.Devices.Tests
{
    [Collection("Lane")]
    public class ScaleTests
    {
        private readonly Lane lane;

        public ScaleTests(Lane lane)
        {
            this.lane = lane;
        }

        [Fact]
        public void Zot8ReadsTheModbusWeightTaresAndReportsOverload()
        {
            var scale = lane.Device<ISecurityScale>("Zot8Scale");
            Assert.Equal(2350, scale.GetWeight());
            // Tare returns the weight it took off, here the full 2350.
            Assert.Equal(2350, scale.Tare());
            Assert.Contains("write 0B0=1", lane.Zot8.Received);
            Assert.Equal(0, Lane.Await(scale.GetWeight, w => w == 0));

            lane.Zot8.Overload = true;
            try
            {
                // A read whose state register came before the overload may still arrive stable: wait past it.
                Exception error = Lane.Await(() => Record.Exception(() => scale.GetWeight()), e => e != null);
                Assert.Equal(ScaleErrorCode.Overload, Assert.IsType<ScaleException>(error).ErrorCode);
            }
            finally
            {
                lane.Zot8.Overload = false;
            }
        }

        [Fact]
        public void ShekelReadsTheWeightZeroesAndReportsAnOverloadedPlate()
        {
            var scale = lane.Device<ISecurityScale>("ShekelScale");
            Assert.Equal(1250, scale.GetWeight());
            Assert.Equal(1250, scale.Tare());
            Assert.Contains("Z", lane.Shekel.Received);
            // After the Z command the next read is already 0.
            Assert.Equal(0, scale.GetWeight());

            lane.Shekel.Status = 1;
            Assert.Equal(ScaleErrorCode.EnvironmentError, Assert.Throws<ScaleException>(() => scale.GetWeight()).ErrorCode);
            lane.Shekel.Status = 0;
        }

        [Fact]
        public void S373ReadsTheStreamedWeightTaresAndTimesOutOnUnstableWeight()
        {
            var scale = lane.Device<ISecurityScale>("S373Scale");
            Assert.Equal(1250, scale.GetWeight());
            Assert.Equal(1250, scale.Tare());
            // The tare is sent carrying the current weight, 1.250 kg.
            Assert.Contains("YTARE 1.250", lane.S373.Received);
            Assert.Equal(0, scale.GetWeight());

            lane.S373.Stable = false;
            // The pause lets unstable frames reach the driver, so the next read runs out of time.
            Thread.Sleep(300);
            Assert.Equal(ScaleErrorCode.TimeoutStableRead, Assert.Throws<ScaleException>(() => scale.GetWeight()).ErrorCode);
            lane.S373.Stable = true;
        }

        [Theory]
        [InlineData("CasStandardSerialInterfaceCompliantScaleDriver", "cas")]
        [InlineData("Cat7ScaleDriver", "cat7")]
        [InlineData("BizerbaScaleDriver", "bizerba")]
        public void CustomerScaleReadsAWeightAndRejectsOneOutOfRange(string driver, string name)
        {
            Device device = lane.Pair(name, name == "cas" ? new CasScale { WeightKg = 1.25m } : name == "cat7" ? (Device)new Cat7Scale { WeightGrams = 1250 } : new BizerbaScale { WeightGrams = 1250 });
            // The port name pty/name is relative and resolves in the lane folder, the current
            // directory; weighing and reading each time out after 1000 ms.
            File.WriteAllText(name + ".xml",
                $"<Device><Driver classname='SelfCheckout.Drivers.Scales.{driver}' assembly='SelfCheckout.Drivers.Scales'><WeighingTimeout>1000</WeighingTimeout>" +
                $"<Port classname='System.IO.Ports.SerialPort' assembly='System'><PortName>pty/{name}</PortName><ReadTimeout>1000</ReadTimeout></Port></Driver></Device>");
            var slot = new ScaleSlot();
            Autoconf.Assemble(slot, new XmlDocumentFileConfigSource(name + ".xml").Root);

            Assert.True(Lane.Await(slot.Driver.BeginWeighing, ok => ok));
            Assert.Equal(1250, slot.Driver.GetWeight());

            if (device is CasScale cas) cas.Overload = true;
            if (device is Cat7Scale cat7) cat7.WeightGrams = 50;
            if (device is BizerbaScale bizerba) bizerba.WeightGrams = 10;
            Thread.Sleep(300);
            Assert.False(slot.Driver.BeginWeighing());
            // CAS overload gives Overload, Cat7 at 50 g gives WeightBelowMinimum, and Bizerba at
            // 10 g gives BelowMinValue.
            Assert.Equal(name == "cas" ? ScaleErrorCode.Overload : name == "cat7" ? ScaleErrorCode.WeightBelowMinimum : ScaleErrorCode.BelowMinValue, slot.Driver.GetErrorCode());
        }

        [Fact]
        public void BizerbaWeighsOnWhenTheScaleRefusesADataRequestWithoutAnError()
        {
            lane.Pair("settling", new SettlingBizerbaScale());
            File.WriteAllText("settling.xml",
                "<Device><Driver classname='SelfCheckout.Drivers.Scales.BizerbaScaleDriver' assembly='SelfCheckout.Drivers.Scales'>" +
                "<Port classname='System.IO.Ports.SerialPort' assembly='System'><PortName>pty/settling</PortName><ReadTimeout>1000</ReadTimeout></Port></Driver></Device>");
            var slot = new ScaleSlot();
            Autoconf.Assemble(slot, new XmlDocumentFileConfigSource("settling.xml").Root);

            // Passing shows the driver went on after the NAK: it read status 00 as no error, and
            // the next data request was answered with 1250.
            Assert.True(Lane.Await(slot.Driver.BeginWeighing, ok => ok));
            Assert.Equal(1250, slot.Driver.GetWeight());
        }

        /// <summary>A Bizerba CSB/DE that, still settling, refuses (NAK) the first data request after a price; its status then reads "00", no error.</summary>
        private class SettlingBizerbaScale : Device
        {
            protected override void Run()
            {
                // priced is set by a price record and cleared by the data request that follows it.
                for (bool priced = false; ;)
                {
                    // Every message starts with EOT (0x04); other bytes are skipped until one
                    // arrives.
                    if (ReadByte() != 0x04)
                    {
                        continue;
                    }
                    // ENQ straight after EOT is a data request.
                    if (ReadByte() == 0x05)
                    {
                        // Concatenation binds before the conditional, so a priced scale sends only
                        // NAK (0x15); otherwise it sends STX, record 02, ESC-separated fields with
                        // the weight 01250, and ETX.
                        Write(priced ? "\x15" : "\x02" + "02\x1B" + "0\x1B" + "01250\x03");
                        // Only one data request per price is refused.
                        priced = false;
                        continue;
                    }
                    // Any other message carries a two-character record code; the rest up to ETX is
                    // read and dropped.
                    string code = ((char)ReadByte()).ToString() + (char)ReadByte();
                    while (ReadByte() != 0x03)
                    {
                    }
                    priced = code == "05";
                    // The status request 08 is answered with status 00, and any other record with
                    // ACK (0x06).
                    Write(code == "08" ? "\x02" + "08\x1B" + "00\x03" : "\x06");
                }
            }
        }

        /// <summary>Stands in for the SelfCheckout.Engine Scale device that holds a customer scale driver.</summary>
        public class ScaleSlot
        {
            /// <summary>
            /// Autoconf fills this from the XML's Driver element.
            /// </summary>
            public IScaleDriver Driver { get; set; }
        }
    }
}
