using System;
using System.IO;
using System.Linq;
using System.Threading;
using CashRegister.Base.Interfaces;
using CashRegister.Base.Interfaces.Sound;
using CashRegister.Entities;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Engine.Interfaces.Events;
using Xunit;

namespace SelfCheckout.DeviceAdapters.Tests
{
    [Collection("AdapterLane")]
    public class DeviceAdapterTests
    {
        private readonly AdapterLane lane;

        public DeviceAdapterTests(AdapterLane lane)
        {
            this.lane = lane;
        }

        /// <summary>
        /// Takes the next scan event, waiting up to 5 s, so a missing event fails with the message
        /// instead of blocking the run.
        /// </summary>
        private BarcodeEnteredEvent NextScan()
        {
            BarcodeEnteredEvent scan;
            Assert.True(lane.Scans.TryTake(out scan, 5000), "no BarcodeEnteredEvent");
            return scan;
        }

        [Fact]
        public void ScannedCodesBecomeBarcodeEnteredEventsWithTheConfiguredAddOnSplit()
        {
            lane.Scanner.Scan("5901234123457");
            var barcode = NextScan().Barcode;
            // A plain 13-digit code comes through whole, with an empty add-on.
            Assert.Equal(new[] { "5901234123457", "" }, new[] { barcode.Code, barcode.AddOn });
            Assert.Equal(PluInputMode.Scanner, barcode.Source);

            // Fifteen digits split into the first thirteen as the code and the last two as the
            // add-on: 9771234567890 and 12.
            lane.Scanner.Scan("977123456789012");
            barcode = NextScan().Barcode;
            Assert.Equal(new[] { "9771234567890", "12" }, new[] { barcode.Code, barcode.AddOn });
        }

        [Fact]
        public void DataLogicScannerScaleIsEnabledScansAndWeighs()
        {
            Assert.Contains("S01", lane.DataLogic.Received);
            lane.DataLogic.Scan("4006381333931");
            Assert.Equal("4006381333931", NextScan().Barcode.Code);

            var scale = lane.Scale("DataLogicScaleScannerDriver");
            lane.DataLogic.WeightGrams = 1250;
            // The error code is the failure message, so a failed read shows why it failed.
            Assert.True(scale.Weight(), scale.GetErrorCode().ToString());
            Assert.Equal(1250, scale.GetWeight());

            // the scale keeps answering "weight too small": the driver retries until its weighing time is up
            lane.DataLogic.Error = '3';
            Assert.False(scale.Weight());
            Assert.Equal(ScaleErrorCode.ReadingWeightTimeout, scale.GetErrorCode());
            lane.DataLogic.Error = null;
        }

        [Fact]
        public void Ds980ScaleReadsTheWeightAndReportsAnUnstableOne()
        {
            var scale = lane.Device<IScale>("CustomerScale");
            lane.Ds980.WeightKg = 2.345m;
            Assert.True(scale.Weight(), scale.GetErrorCode().ToString());
            Assert.Equal(2345, scale.GetWeight());

            lane.Ds980.Condition = 0;
            Assert.False(scale.Weight());
            Assert.Equal(ScaleErrorCode.Failure, scale.GetErrorCode());
            lane.Ds980.Condition = Stubs.ScannerScales.Ds980Scale.WeightStable;
        }

        [Fact]
        public void MedesaScaleReadsTheWeightAndReportsABadFrame()
        {
            var scale = lane.Scale("ScaleMedesaBasicSpDriver");
            lane.Medesa.WeightKg = 0.75m;
            Assert.True(scale.Weight(), scale.GetErrorCode().ToString());
            // 0.75 kg reads as 750 grams.
            Assert.Equal(750, scale.GetWeight());

            lane.Medesa.Overload = true;
            Assert.False(scale.Weight());
            Assert.Equal(ScaleErrorCode.ProtocolError, scale.GetErrorCode());
            lane.Medesa.Overload = false;
        }

        [Fact]
        public void PcSpeakerPlaysTheSequenceNoteByNoteThenTellsItEnded()
        {
            var ended = new ManualResetEventSlim();
            // The middle note has frequency 0 and writes no Beep line, so only two lines are
            // expected; ended.Set is the callback run when the sequence ends.
            lane.Device<ISoundDevice>("PcSpeaker").PlaySequence(new[] { new Note(440, 30), new Note(0, 30), new Note(880, 20) }, ended.Set);
            Assert.True(ended.Wait(5000));
            Assert.Equal(new[] { "Beep 440 30", "Beep 880 20" }, File.ReadAllLines(Path.Combine(lane.Dir, "beep.log")));
        }

        [Fact]
        public void NfcReaderReadsTheCardAndReportsReaderErrors()
        {
            var reader = lane.Device<INfcReader>("NfcReader");
            // The card file plays a card lying on the reader. Its UID comes back byte-reversed: 04
            // A1 B2 C3 D4 E5 F6 reads as F6E5D4C3B2A104.
            File.WriteAllText(Path.Combine(lane.Dir, "card"), "UID=04A1B2C3D4E5F6\nATR=3B8F8001804F0CA000000306030001000000006A\n");
            Assert.Equal("F6E5D4C3B2A104", reader.EndRead(reader.BeginUidRead(2000, null, null)));
            Assert.Equal(CardType.MifareClassic1k, reader.CardType);

            // a command the card does not know is answered with an error status
            var command = reader.BeginCommandExecute(2000, null, null, new byte[] { 0xFF, 0xB0, 0x00, 0x04, 0x10 });
            Assert.Throws<NfcCardReadException>(() => reader.EndRead(command));

            // With the card file gone, a synchronous read with a 300 ms timeout throws
            // IOException.
            File.Delete(Path.Combine(lane.Dir, "card"));
            Assert.Throws<IOException>(() => reader.ReadUid(300));

            // with no card a read waits; AbortRead ends the wait and EndRead reports the abort
            var read = reader.BeginUidRead(int.MaxValue, null, null);
            // The pause lets the read start waiting before it is aborted.
            Thread.Sleep(300);
            reader.AbortRead();
            // The wait handle must be set by the abort; otherwise the read would wait forever.
            Assert.True(read.AsyncWaitHandle.WaitOne(5000), "the aborted read did not end");
            Assert.Throws<NfcReadAbortException>(() => reader.EndRead(read));
        }
    }
}
