/*
 * Reads one weight from a serial scale per call. BeginWeighing sends a one-byte request, collects
 * the reply, validates the trailing ten-byte frame, decodes its digits and decimal-point position,
 * and checks the result against MinWeight and MaxWeight, retrying until the port's ReadTimeout
 * window runs out. The outcome is kept in shared fields, so GetWeight and GetErrorCode report the
 * latest BeginWeighing call and are meant to be read after it. Port must be assigned before
 * weighing because assigning it opens it.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using CashRegister.Base.Interfaces;
using CashRegister.Drivers.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using Observable = System.Reactive.Linq.Observable;

namespace SelfCheckout.Drivers.Scales
{
    class Cat7ScaleDriver : IScaleDriver
    {
        /// <summary>
        /// Inclusive bounds on the decoded weight, in the same integer units GetWeightFromMessage
        /// produces; a reading outside them gets its own error code and is retried.
        /// </summary>
        public int MinWeight { get; set; } = 100;
        public int MaxWeight { get; set; } = 15000;
        public bool IsContinuousScaleReadSupported => false;
        public IObservable<ScaleRead> Notify => Observable.Return(new WeightRead(0, 0 , WeightRead.WeighingStatus.WeightStable, WeightRead.UnitOfWeight.Kg)); // not implemented for CAT7 so return something dummy like this

        /// <summary>
        /// Overwritten on every attempt, so after the time window runs out it holds only the last
        /// attempt's error.
        /// </summary>
        private ScaleErrorCode communicationError = ScaleErrorCode.NoFailure;
        private bool isDisposed;
        private SerialPort port;
        /// <summary>
        /// Reset to None at each attempt and set only when a reading passes every check, so
        /// GetWeight returns -1 after a failed weighing.
        /// </summary>
        private int savedWeight = -1;
        private const int MaxInputBufferSize = 128;
        private byte[] inputBuffer;
        private const int SleepBetweenTries = 500;

        private const int None = -1;
        private const int FirstDigit = 1;
        private const int LastDigit = 6;
        private const int DecimalPointInfo = 7;
        private const int DecimalPoint = 51;

        /// <summary>
        /// Zero entries act as wildcards in TestArrayWithPattern, so only the bytes at index 0 and
        /// index 9 are matched; indexes 1 to 7 are decoded by GetWeightFromMessage.
        /// </summary>
        private readonly byte[] manualResponseMsgPattern =
        {
            0x02, // STX
            0x00, // digit 6
            0x00, // digit 5
            0x00, // digit 4
            0x00, // digit 3
            0x00, // digit 2
            0x00, // digit 1
            0x00, // placement of decimal point
            0x00,
            0x03, // ETX - pattern ends here
        };


        [UsedImplicitly]
        public SerialPort Port
        {
            get { return port; }
            set
            {
                // Open runs on every assignment, so assigning a port that is already open makes
                // SerialPort.Open throw.
                port = value;
                port.Open();
            }
        }

        /// <summary>
        /// When true, a reading is accepted only if it equals the previous valid reading of the
        /// same call; previousWeight starts at 0, so normally at least two requests are needed.
        /// </summary>
        public bool StabilityCheck { get; set; }

        public bool BeginWeighing()
        {
            port.DiscardOutBuffer();
            port.DiscardInBuffer();
            var previousWeight = 0;
            DateTime start = DateTime.Now;
            // One ReadTimeout period bounds the whole weighing, including retries and the 500 ms
            // pauses; the second loop condition also stops the loop if the clock moves backwards.
            DateTime end = start.AddMilliseconds(port.ReadTimeout);

            var readTryCounter = 0;
            while (DateTime.Now < end && DateTime.Now >= start)
            {
                if (readTryCounter > 0)
                {
                    Thread.Sleep(SleepBetweenTries);
                }

                readTryCounter++;
                int currWeight = 0;
                savedWeight = None;
                int readBytesCount = 0;

                var originReadTimeout = port.ReadTimeout;
                var inputByteBuffer = new byte[1];
                var arrayList = new ArrayList();

                try
                {
                    port.Write(new[] { (byte)'\x05' }, 0, 1);

                    readBytesCount += port.Read(inputByteBuffer, 0, 1);
                    arrayList.Add(inputByteBuffer[0]);
                    // The first byte waits the full configured timeout, then a 20 ms gap between
                    // bytes ends the reply through TimeoutException; at most MaxInputBufferSize
                    // bytes are kept, and finally restores the timeout.
                    port.ReadTimeout = 20;
                    while (arrayList.Count < MaxInputBufferSize)
                    {
                        readBytesCount += port.Read(inputByteBuffer, 0, 1);
                        arrayList.Add(inputByteBuffer[0]);
                    }
                }
                catch (TimeoutException)
                {
                }
                finally
                {
                    port.ReadTimeout = originReadTimeout;
                }

                inputBuffer = (byte[])arrayList.ToArray(typeof(byte));

                // No byte at all means the first read timed out, which ends the loop at once
                // instead of retrying.
                if (readBytesCount <= 0)
                {
                    communicationError = ScaleErrorCode.Failure;
                    break;
                }

                // The frame is taken from the last ten bytes received, so bytes before it are
                // ignored; 14 bytes give offset 4.
                var messageOffset = readBytesCount - manualResponseMsgPattern.Length;
                if (readBytesCount < manualResponseMsgPattern.Length)
                {
                    communicationError = ScaleErrorCode.BadMagellanMessage;
                }
                else if (!TestArrayWithPattern(inputBuffer, messageOffset, manualResponseMsgPattern, true))
                {
                    communicationError = ScaleErrorCode.BadMagellanMessage;
                }
                else if (!GetWeightFromMessage(inputBuffer, ref currWeight, messageOffset))
                {
                    communicationError = ScaleErrorCode.BadMagellanMessage;
                }
                else if (currWeight < MinWeight)
                {
                    communicationError = ScaleErrorCode.WeightBelowMinimum;
                }
                else if (currWeight > MaxWeight)
                {
                    communicationError = ScaleErrorCode.WeightAboveMaximum;
                }
                else if (!StabilityCheck || previousWeight == currWeight)
                {
                    savedWeight = currWeight;
                    communicationError = ScaleErrorCode.NoFailure;
                    break;
                }
                else
                {
                    // This reading becomes the reference for the next try; invalid readings in
                    // between do not reset it.
                    previousWeight = currWeight;
                }
            }

            // Catches a zero weight that passed the range check when MinWeight is zero or less.
            if (communicationError == ScaleErrorCode.NoFailure && savedWeight <= 0)
            {
                communicationError = ScaleErrorCode.BadMagellanMessage;
            }

            return communicationError == ScaleErrorCode.NoFailure;
        }

        public int GetWeight() { return savedWeight; }

        public ScaleErrorCode GetErrorCode() { return communicationError; }

        private bool GetWeightFromMessage(byte[] incomingMsg, ref int value, int offset)
        {
            var placeValue = 1;
            // Place value grows from frame index 1, so index 1 is the ones digit: bytes
            // '5','2','1' then a space give 5 + 20 + 100 = 125, and the space ends the number
            // early; any other non-digit rejects the frame.
            for (var i = FirstDigit + offset; i <= LastDigit + offset; i++)
            {
                if (incomingMsg[i] < 0x30 || incomingMsg[i] > 0x39) // the char is not a digit
                {
                    if (incomingMsg[i] == 0x20) // the char is a space
                    {
                        break;
                    }
                    return false;
                }
                value += (incomingMsg[i] - 0x30) * placeValue;
                placeValue *= 10;
            }
            // handle the decimal point
            for (var i = DecimalPoint; i < incomingMsg[DecimalPointInfo + offset]; i++)
            {
                // increase value, because during reading we lose one or more (in case of keg scale this is two zeros) \0 characters
                value *= 10;
            }
            // Each step of the index-7 byte above DecimalPoint multiplies by ten and each step
            // below divides with truncation, so 125 becomes 1250 one step above or 12 one step
            // below.
            for (var i = incomingMsg[DecimalPointInfo + offset]; i < DecimalPoint; i++)
            {
                value /= 10;
            }
            return true;
        }



        private static bool TestArrayWithPattern(byte[] array, int arrayOffset, byte[] pattern, bool ignoreZeroesInPattern)
        {
            // Returns false rather than indexing past the end when the pattern does not fit at the
            // offset.
            if (array.Length < pattern.Length + arrayOffset)
            {
                return false;
            }
            for (var j = 0; j < pattern.Length; j++)
            {
                if (array[j + arrayOffset] != pattern[j])
                {
                    // A mismatch is tolerated only where the pattern byte is zero and
                    // ignoreZeroesInPattern is set.
                    if (pattern[j] != 0 || !ignoreZeroesInPattern)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        ~Cat7ScaleDriver()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The port is disposed only on the first call; the finalizer also routes here, and
            // SuppressFinalize prevents it from running after an explicit Dispose.
            if (!isDisposed)
            {
                port?.Dispose();
            }
            isDisposed = true;
            GC.SuppressFinalize(this);
        }
    }
    
}
