/*
 * Polls a scale over a serial port, one weight per request. BeginWeighing clears the port buffers,
 * sends a single enquiry byte and collects a 12-byte reply within 3 seconds. It then checks the
 * reply's framing and status flags and parses the weight. Results are not returned directly:
 * success stores the weight for GetWeight, while failure stores a ScaleErrorCode for GetErrorCode
 * and returns false. A reading equal to the previous one within 5 seconds is rejected as
 * NoWeightChange.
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

namespace CashRegister.Drivers.Scales.Ds980Driver
{
    class ScaleDs980Driver : IScaleDriver
    {
        private SerialPort port;
        private bool notifyErrorOnTareSubstraction;
        private int lastReceivedWeight;
        private DateTime lastReceivedWeightTime;
        private ScaleErrorCode errorCode;

        public bool IsContinuousScaleReadSupported
        {
            get { return false; }
        }

        /// <summary>
        /// No live notifications: each access yields one fixed zero, stable, metric reading.
        /// </summary>
        public IObservable<ScaleRead> Notify
        {
            get
            {
                return Observable.Return(new WeightRead(0, 0, WeightRead.WeighingStatus.WeightStable, WeightRead.UnitOfWeight.Metric));
            }
        }

        public bool BeginWeighing()
        {
            try
            {
                var endTime = DateTime.UtcNow.AddMilliseconds(WeighingTimeoutInMs);
                var inputBuffer = new List<byte>(ExpectedIncomingPacketLength);
                PrepareWeighing();
                port.Write(weightEnquiryRequest, 0, weightEnquiryRequest.Length);
                var receivedNack = false;
                // Stops at the 3000 ms deadline, on a complete packet, or after 12 bytes. Despite
                // its name, receivedNack turns true only when a 12-byte reply ends in a line feed.
                while (DateTime.UtcNow < endTime && !receivedNack && inputBuffer.Count < ExpectedIncomingPacketLength)
                {
                    // With the 100 ms read timeout, a TimeoutException only means no byte yet; the
                    // loop keeps retrying until the deadline.
                    try
                    {
                        var newByte = port.ReadByte();
                        if (newByte != ReadByteEndOfStreamMark)
                            receivedNack = ProcessReadByte(inputBuffer, (byte)newByte);
                    }
                    catch (TimeoutException)
                    {
                    }
                }
                // No bytes at all means NoResponse; bytes without a valid ending mean
                // ProtocolError.
                if (!receivedNack)
				{
					if (inputBuffer.Count == 0)
						throw new ScaleException(ScaleErrorCode.NoResponse);
					throw new ScaleException(ScaleErrorCode.ProtocolError);
				}
                ProceesAnswer(inputBuffer);
                return true;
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

        public bool NotifyErrorOnTareSubstraction
        {
            get { return notifyErrorOnTareSubstraction; }
            set { notifyErrorOnTareSubstraction = value; }
        }

        private void PrepareWeighing()
        {
            errorCode = ScaleErrorCode.NotSet;
            port.ReadTimeout = PollModeIncomingPortTimeout;
            // Dropping stale bytes first keeps an old reply from being taken as the answer to this
            // enquiry.
            port.DiscardOutBuffer();
            port.DiscardInBuffer();
        }

        private static bool ProcessReadByte(ICollection<byte> inputBuffer, byte newByte)
        {
            inputBuffer.Add(newByte);
            // The packet is complete only when the line feed is exactly the 12th byte; an earlier
            // line feed is just stored.
            if (newByte == '\n' && inputBuffer.Count == ExpectedIncomingPacketLength)
                return true;
            return false;
        }

		private void ProceesAnswer(List<byte> inputBuffer)
		{
			VerifyPacketConsistency(inputBuffer);
			VerifyFlags(inputBuffer);
			ParseWeight(inputBuffer);
		}

        private static void VerifyPacketConsistency(IList<byte> inputBuffer)
        {
            // Expected layout: bytes 0 and 1 are status flags, byte 2 a carriage return, bytes 4
            // to 9 the weight text, and bytes 10 and 11 CR LF; byte 3 is not checked.
            if (inputBuffer[2] != '\r' || inputBuffer[10] != '\r' || inputBuffer[11] != '\n')
                throw new ScaleException(ScaleErrorCode.ProtocolError);
        }

        private void VerifyFlags(IList<byte>inputBuffer)
        {
            var statusInUseFlags = inputBuffer[0];
            var statusErrorFlags = inputBuffer[1];
            // Bit 0x02 of the error byte must be set, or the reading is a Failure. Then bits 0x10
            // and 0x04 both mean overload and 0x08 underload, checked in that order.
            if ((statusErrorFlags & 0x02) == 0)
                throw new ScaleException(ScaleErrorCode.Failure);
            if ((statusErrorFlags & 0x10) > 0)
                throw new ScaleException(ScaleErrorCode.FailureOverload);
            if ((statusErrorFlags & 0x08) > 0)
                throw new ScaleException(ScaleErrorCode.FailureUnderload);
            if ((statusErrorFlags & 0x04) > 0)
                throw new ScaleException(ScaleErrorCode.FailureOverload);
            // Bit 0x02 of the in-use byte fails the reading only when
            // NotifyErrorOnTareSubstraction is on.
            if ((statusInUseFlags & 0x02) > 0 && notifyErrorOnTareSubstraction)
                throw new ScaleException(ScaleErrorCode.Failure);
        }

        private void ParseWeight(List<byte> inputBuffer)
        {
            // Takes six ASCII characters from byte 4, accepts a comma as decimal separator, scales
            // by 1000 and truncates: "01,250" becomes 1250.
            var newReadingFine = (int)(decimal.Parse(Encoding.ASCII.GetString(inputBuffer.ToArray(), 4, 6).Replace(',', '.'), CultureInfo.InvariantCulture) * 1000);
            if (newReadingFine == lastReceivedWeight)
            {
                // The same value within 5000 ms of the last accepted one is rejected without
                // refreshing the stored time, so a steady reading passes again after 5 seconds. A
                // first reading of 0 passes because lastReceivedWeightTime starts at
                // DateTime.MinValue.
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
        private const int ExpectedIncomingPacketLength = 12;

        private static readonly byte[] weightEnquiryRequest = { 5 };
    }

}
