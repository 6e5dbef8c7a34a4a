/*
 * Polls a scale over a serial port with a two-step exchange, repeated until the scale reports a
 * stable weight or 3 seconds pass. Each round clears the port, sends ENQ, waits for ACK, sends DC1
 * and reads a 15-byte frame. The frame's fixed control bytes and XOR checksum are verified before
 * its status byte is read. An unstable frame starts a new round, while a stable one is parsed into
 * the weight GetWeight returns. Failures are stored as a ScaleErrorCode for GetErrorCode, and
 * BeginWeighing returns false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Reactive.Linq;
using System.Text;
using CashRegister.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace CashRegister.Drivers.Scales.MedesaBasicSpDriver
{
    class ScaleMedesaBasicSpDriver : IScaleDriver
    {
        private SerialPort port;
        private int lastReceivedWeight;
        private DateTime lastReceivedWeightTime;
        private ScaleErrorCode errorCode;

        public bool IsContinuousScaleReadSupported
        {
            get { return false; }
        }

        public IObservable<ScaleRead> Notify
        {
            get
            {
                return Observable.Return(new WeightRead(0,0,WeightRead.WeighingStatus.WeightStable,WeightRead.UnitOfWeight.Metric));
            }
        }

        public bool BeginWeighing()
        {
            try
            {
                var endTime = DateTime.UtcNow.AddMilliseconds(WeighingTimeoutInMs);
                var inputBuffer = new List<byte>(ExpectedIncomingPacketLength);

                // All rounds share one deadline, so ProcessWeighing may itself throw if time runs
                // out mid-exchange; leaving the loop after only unstable frames ends as
                // NoResponse.
                while (DateTime.UtcNow < endTime)
                {
                    ProcessWeighing(inputBuffer, endTime);
                    WeighingStatus weighingStatus;
                    ProcessAnswer(inputBuffer, out weighingStatus);
                    // Only a stable frame ends weighing successfully, and even then ParseWeight
                    // may throw NoWeightChange, which turns into a false result.
                    if (weighingStatus == WeighingStatus.Stable)
                        return true;
                }
                throw new ScaleException(ScaleErrorCode.NoResponse);
            }
            catch (ScaleException ex)
            {
                // Failures are reported through errorCode rather than thrown; any exception other
                // than ScaleException becomes Failure.
                errorCode = ex.ErrorCode;
            }
            catch (Exception)
            {
                errorCode = ScaleErrorCode.Failure;
            }
            return false;
        }

        public int GetWeight()
        {
            return lastReceivedWeight;
        }

        public ScaleErrorCode GetErrorCode()
        {
            return errorCode;
        }

        public void Dispose()
        {
            port.Dispose();
        }

        public SerialPort Port
        {
            get { return port; }
            set
            {
                port = value;
                // Assigning a port opens it at once.
                port.Open();
            }
        }

        private void PrepareWeighing()
        {
            errorCode = ScaleErrorCode.NotSet;
            port.ReadTimeout = PollModeIncomingPortTimeout;
            port.DiscardOutBuffer();
            port.DiscardInBuffer();
        }

        private void ProcessWeighing(ICollection<byte> inputBuffer, DateTime endTime)
        {
            // Each round starts from an empty buffer, so bytes from earlier rounds never mix into
            // the new frame.
            inputBuffer.Clear();
            PrepareWeighing();
            port.Write(weightEnquiryRequest, 0, weightEnquiryRequest.Length);
            var receivedAck = false;
            // Bytes other than ACK are discarded while waiting, and read timeouts just retry until
            // the deadline.
            while (DateTime.UtcNow < endTime && !receivedAck)
            {
                try
                {
                    receivedAck = port.ReadByte() == 0x06; // ACK
                }
                catch (TimeoutException)
                {
                }
            }
            // The buffer was cleared at the start of the round, so a missing ACK always ends as
            // NoResponse.
            if (!receivedAck)
            {
                if (inputBuffer.Count == 0)
                    throw new ScaleException(ScaleErrorCode.NoResponse);
                throw new ScaleException(ScaleErrorCode.ProtocolError);
            }
            port.Write(weightTransmissionRequest, 0, weightTransmissionRequest.Length);
            var packetReceived = false;
            // Reads up to 15 bytes; the frame is complete only when EOT (0x04) is exactly the 15th
            // byte.
            while (DateTime.UtcNow < endTime && !packetReceived && inputBuffer.Count < ExpectedIncomingPacketLength)
            {
                try
                {
                    var newByte = port.ReadByte();
                    if (newByte != ReadByteEndOfStreamMark)
                        packetReceived = ProcessReadByte(inputBuffer, (byte)newByte);
                }
                catch (TimeoutException)
                {
                }
            }
            // No bytes means NoResponse; a partial or wrongly ended frame means ProtocolError.
            if (!packetReceived)
            {
                if (inputBuffer.Count == 0)
                    throw new ScaleException(ScaleErrorCode.NoResponse);
                throw new ScaleException(ScaleErrorCode.ProtocolError);
            }
        }

        private static bool ProcessReadByte(ICollection<byte> inputBuffer, byte newByte)
        {
            inputBuffer.Add(newByte);
            if (newByte == 0x04 && inputBuffer.Count == ExpectedIncomingPacketLength)
                return true;
            return false;
        }

        private void ProcessAnswer(List<byte> inputBuffer, out WeighingStatus weighingStatus)
        {
            VerifyPacketConsistency(inputBuffer);
            weighingStatus = GetWeighingStatus(inputBuffer);
            // An unstable frame skips parsing, so the stored weight and its timestamp stay as they
            // were.
            if (weighingStatus == WeighingStatus.Unstable)
                return;
            ParseWeight(inputBuffer);
        }

        private static void VerifyPacketConsistency(IList<byte> inputBuffer)
        {
            var statusFieldFine = inputBuffer[2] == StableStatusFlag || inputBuffer[2] == DynamicStatusFlag; // ASCII 'S' or 'U';
            // Frame layout: SOH, STX, status 'S' or 'U', a space, weight text in bytes 4 to 9,
            // checksum in byte 12, then ETX and EOT. Bytes 10 and 11 are covered by the checksum
            // but not checked on their own.
            if (inputBuffer[0] != 0x01 || inputBuffer[1] != 0x02 || !statusFieldFine || inputBuffer[3] != 0x20 || inputBuffer[13] != 0x03 || inputBuffer[14] != 0x04 ||
                inputBuffer[12] != GetCrcValue(inputBuffer))
                throw new ScaleException(ScaleErrorCode.ProtocolError);
        }

        private WeighingStatus GetWeighingStatus(List<byte> inputBuffer)
        {
            if (inputBuffer[2] == StableStatusFlag)
                return WeighingStatus.Stable;
            return WeighingStatus.Unstable;
        }

        /// <summary>
        /// XOR of bytes 2 to 11, from the status byte through the two bytes after the weight text.
        /// For instance, 'S' (0x53) XOR space (0x20) gives 0x73 before the weight characters are
        /// folded in.
        /// </summary>
        private static byte GetCrcValue(IList<byte> inputBuffer)
        {
            byte crcValue = 0;
            for (var index = 2; index <= 11; index++)
                crcValue ^= inputBuffer[index];
            return crcValue;
        }

        private void ParseWeight(List<byte> inputBuffer)
        {
            // Takes six ASCII characters from byte 4, accepts a comma as decimal separator, scales
            // by 1000 and truncates: "01,250" becomes 1250.
            var newReadingFine = (int)(decimal.Parse(Encoding.ASCII.GetString(inputBuffer.ToArray(), 4, 6).Replace(',', '.'), CultureInfo.InvariantCulture) * 1000);
            if (newReadingFine == lastReceivedWeight)
            {
                // The same value within 5000 ms of the last accepted one is rejected without
                // refreshing the stored time, so a steady reading passes again after 5 seconds.
                if ((DateTime.UtcNow - lastReceivedWeightTime).TotalMilliseconds < WeightChangeVerificationTimeoutInMs)
                    throw new ScaleException(ScaleErrorCode.NoWeightChange);
            }

            lastReceivedWeight = newReadingFine;
            lastReceivedWeightTime = DateTime.UtcNow;
        }

        private const int ReadByteEndOfStreamMark = -1;
        private const int PollModeIncomingPortTimeout = 100;
        private const int WeighingTimeoutInMs = 3000;
        private const int WeightChangeVerificationTimeoutInMs = 5000;
        private const int ExpectedIncomingPacketLength = 15;
        private const byte StableStatusFlag = 0x53;
        private const byte DynamicStatusFlag = 0x55;

        private enum WeighingStatus
        {
            Stable,
            Unstable
        }

        private static readonly byte[] weightEnquiryRequest = {0x05}; // ENQ
        private static readonly byte[] weightTransmissionRequest = {0x11}; // DC1
    }
}
