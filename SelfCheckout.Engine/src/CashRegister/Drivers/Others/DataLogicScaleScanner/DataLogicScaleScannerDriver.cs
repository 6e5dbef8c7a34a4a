/*
 * Drives a combined barcode scanner and scale over one serial port. Open starts a background
 * reader that collects bytes up to the stop byte and sorts each packet by its three-byte prefix:
 * "S08" packets go to the scanned-code queue and "S14" packets to the scale queue. GetScannedCode
 * takes codes from the first queue, while BeginWeighing sends the "S14" enquiry, waits on the
 * second queue and stores either the parsed weight for GetWeight or an error code for
 * GetErrorCode. Open must run before any read, since it creates the poll reader.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO.Ports;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CashRegister.Base.Interfaces;
using CashRegister.Devices;
using Core.LowLevelTools;
using Core.Multithreading;
using log4net;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace CashRegister.Drivers.Others.DataLogicScaleScanner
{
    public class DataLogicScaleScannerDriver : IBarCodeScannerDriver, IScaleDriver
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(DataLogicScaleScannerDriver));
        private int callNumber;
        //receive buffer
        private byte[] buffer = new byte[30];
        public SerialPort Port { get; set; }
        private SerialPortPollReader polling;
        private bool isDisposed;

        /// <summary>
        /// Filled by the reader thread and drained by callers; each entry has its three-byte prefix
        /// removed but keeps the stop byte as its last byte.
        /// </summary>
        private readonly BlockingQueue<byte[]> scannedRawCodes = new BlockingQueue<byte[]>();
        private readonly BlockingQueue<byte[]> rawScaleData = new BlockingQueue<byte[]>();

        /// <summary>
        /// The same 3000 ms bounds both the whole BeginWeighing retry loop and each single wait for
        /// a reply.
        /// </summary>
        private const int weighingTimeoutInMs = 3000;
        /// <summary>
        /// A reading equal to the previous one within this many milliseconds of it is treated as a
        /// stuck scale.
        /// </summary>
        private const int weightChangeVerificationTimeoutInMs = 5000;
        private int lastReceivedWeight;
        /// <summary>
        /// Starts at DateTime.MinValue, so the very first reading is accepted even when it equals
        /// the initial weight of 0.
        /// </summary>
        private DateTime lastReceivedWeightTime;
        private ScaleErrorCode errorCode;
        private static readonly byte[] weightEnquiryRequest = {0x53, 0x31, 0x34, 0x0D }; // żądanie odczytu wagi "S14"

        public DataLogicScaleScannerDriver()
        {
            // 13 is the carriage return (0x0D) that ends the commands this driver sends; the
            // reader thread also treats it as the end of every incoming packet.
            StopByte = 13;
        }

        public Int32 BufferSize
        {
            get { return buffer.Length; }
            set
            {
                buffer = new byte[value];
            }
        }

        /// <summary>
        ///     for serial port read control
        /// </summary>
        public int PrefixCount { get; set; }
        public int SufixCount { get; set; }
        public byte StopByte { get; set; }

        #region BarcodeScannerController Members

        /// <summary>
        /// Releases allocated resources
        /// </summary>
        public void Dispose()
        {
            logger.Debug("BarCodeScannerDriver Dispose");

            if (!isDisposed)
            {
                Close();
                logger.Debug("BarCodeScannerDriver shut down");
            }

            isDisposed = true;
            GC.SuppressFinalize(this);
        }

        public bool Open()
        {
            SetDefaultWriteTimeoutIfNotConfigured();
            Port.Open();
            polling = new SerialPortPollReader(Port);

            // The reader runs on a pool thread for as long as the port stays open; Open returns
            // without waiting for it.
            Task.Run(() => ReadDataThreadProc());

            return Port.IsOpen;
        }

        public bool Close()
        {
            if (!Port.IsOpen)
            {
                return false;
            }

            Port.Close();
            return !Port.IsOpen;
        }

        /// <summary>
        /// Each outer pass builds one packet byte by byte. readData starts at 0x0A, and a poll that
        /// returns nothing leaves it unchanged, so the inner loop keeps polling until a byte equal
        /// to StopByte arrives, and that byte stays in the packet. Example:
        /// 'S','1','4','0','1','2','3','4','5',CR form one scale packet, queued as "012345" plus
        /// CR.
        /// </summary>
        private void ReadDataThreadProc()
        {
            while (Port.IsOpen)
            {
                ArrayList receivedPacket = new ArrayList(16) ;
                byte[] readData = new byte[]{0x0A};
                
                do
                {
                    if (polling.Read(readData, 0, 1) > 0)
                    {
                        receivedPacket.Add(readData[0]);
                    }
                } while (readData[0] != StopByte);
                
                // Both prefixes start with 'S'; the second and third bytes tell scanner packets
                // ("08") from scale replies ("14"), and a packet matching neither is dropped.
                const byte SCANNER_PREFIX_START = (byte)'S';
                const byte SCALE_PREFIX_START = (byte)'S';
                
                if (SCANNER_PREFIX_START == (byte) receivedPacket[0] &&
                    (byte) '0' == (byte) receivedPacket[1] &&
                    (byte) '8' == (byte) receivedPacket[2])
                {
                    //usuń prefix "S08"
                    receivedPacket.RemoveRange(0, 3);
                    byte[] result = (byte[]) receivedPacket.ToArray(typeof (byte));

                    // Zdarzenia generowane przez czytnik kodów kreskowych poprzedzone są prefixem „S08”.
                    scannedRawCodes.Put(result);
                }
                else if (SCALE_PREFIX_START == (byte) receivedPacket[0] &&
                         (byte) '1' == (byte) receivedPacket[1] &&
                         (byte) '4' == (byte) receivedPacket[2])
                {
                    //usuń prefix "S14"
                    receivedPacket.RemoveRange(0, 3);
                    byte[] result = (byte[])receivedPacket.ToArray(typeof(byte));

                    // Odpowiedzi na żądanie odczytu wagi (S14) poprzedzone są prefixem „S14”.
                    rawScaleData.Put(result);
                }
            }
        }

        private bool GetRawScannedCode(out byte[] scannedCode)
        {
            // Takes the next packet the reader put on the scanner queue; the method returns true
            // every time, so null results of GetScannedCode come from the port state or the packet
            // itself.
            scannedCode = scannedRawCodes.Get();
            return true;
        }

        public string GetScannedCode()
        {
            if (!Port.IsOpen)
            {
                return null;
            }

            var debugStartTime = DateTime.UtcNow;
            try
            {
                callNumber++;

                byte[] result;
                if (GetRawScannedCode(out result))
                {
                    if (result == null || result.Length == 0)
                    {
                        return null;
                    }

                    // A packet shorter than prefix plus suffix cannot be trimmed, so it is logged
                    // and returned as null.
                    if (result.Length < (PrefixCount + SufixCount))
                    {
                        logger.Error("prefix exception");
                        return null;
                    }

                    // The stop byte is still in the packet and counts toward SufixCount: with
                    // PrefixCount 0 and SufixCount 1, "12345" plus CR gives "12345", while
                    // SufixCount 0 would return the CR as well.
                    return Encoding.ASCII.GetString(result, PrefixCount, result.Length - PrefixCount - SufixCount);
                }
            }
            catch (TimeoutException)
            {
                logger.Fatal($"Timeout at read no {callNumber} after {(DateTime.UtcNow - debugStartTime).TotalMilliseconds} milliseconds");
                throw;
            }
            return null;
        }

        public bool SupportsEnablingAndDisabling => true;

        /// <summary>
        /// Sends the enable command; a write failure, such as a write timeout, is only logged, so
        /// callers never see it.
        /// </summary>
        public void Enable()
        {
            if (Port.IsOpen)
            {
                try
                {
                    Byte[] sendBytes = new byte[4];
                    sendBytes[0] = 0x53; //S
                    sendBytes[1] = 0x30; //0
                    sendBytes[2] = 0x31; //1
                    sendBytes[3] = 0x0D; //CR
                    Port.Write(sendBytes, 0, sendBytes.Length);
                }
                catch (Exception exc)
                {
                    logger.Error("BarCodeScannerDriver: error while enabling scanner: " + exc.Message);
                }
            }
        }

        public void Disable()
        {
            if (Port.IsOpen)
            {
                try
                {
                    Byte[] sendBytes = new byte[4];
                    sendBytes[0] = 0x53; //S
                    sendBytes[1] = 0x30; //0
                    sendBytes[2] = 0x32; //2
                    sendBytes[3] = 0x0D; //CR
                    Port.Write(sendBytes, 0, sendBytes.Length);
                }
                catch (Exception exc)
                {
                    logger.Error("BarCodeScannerDriver: error while disabling scanner: " + exc.Message);
                }
            }
        }

        /// <summary>
        /// -1 is SerialPort's infinite timeout; 200 ms makes a write to a device that stops reading
        /// fail instead of blocking. Any error here is ignored so Open still goes on.
        /// </summary>
        private void SetDefaultWriteTimeoutIfNotConfigured()
        {
            try
            {
                if (Port != null && Port.WriteTimeout == -1)
                {
                    Port.WriteTimeout = 200;
                }
            }
            catch (Exception)
            {
            }
        }

        public bool IsContinuousScaleReadSupported => false;
        /// <summary>
        /// The scale is read only on demand, so Notify yields a single zero-gram NotReady reading
        /// and completes.
        /// </summary>
        public IObservable<ScaleRead> Notify => Observable.Return(new WeightRead(0, 0, WeightRead.WeighingStatus.NotReady, WeightRead.UnitOfWeight.Gram));

        /// <summary>
        /// Each pass empties the scale queue so an old reply cannot pass for the answer, writes
        /// "S14" and waits up to 3000 ms. No reply ends the loop; a status-only reply ("1", "2",
        /// "3" or "5") retries after 250 ms until the 3000 ms deadline. Returns true with the
        /// weight stored for GetWeight, otherwise false with the reason in errorCode.
        /// </summary>
        public bool BeginWeighing()
        {
            try
            {
                var maxStartWeighingTime = DateTime.UtcNow.AddMilliseconds(weighingTimeoutInMs);
                while (DateTime.UtcNow < maxStartWeighingTime)
                {
                    //rozpocznij ważenie
                    rawScaleData.Clear();
                    Port.Write(weightEnquiryRequest, 0, weightEnquiryRequest.Length);

                    //w ciągu weighingTimeoutInMs waga powinna dostarczyć wiadomość z wynikiem ważenia 
                    byte[] receivedResult = null;
                    bool done = rawScaleData.TryGet(out receivedResult, weighingTimeoutInMs);
                    if (!done)
                    {
                        break;
                    }

                    if(done && ProcessAnswer(receivedResult) == false)
                    {
                        //waga nie odpowiedziała wynikiem (zapewne odpowiedziała że jest w trakcie ważenia to jeszcze raz próbuj za 250ms
                        Thread.Sleep(250);
                        continue;
                    }

                    return true;
                }
                // Reached on a missed reply or when the deadline passes between retries;
                // ReadingWeightTimeout then replaces any status code set by the last reply.
                this.errorCode = ScaleErrorCode.ReadingWeightTimeout;
            }
            catch (ScaleException exc)
            {
                // A wrong last byte, an unknown status character or an unchanged weight arrives
                // here as a ScaleException, and its code becomes the result.
                this.errorCode = exc.ErrorCode;
            }
            catch (Exception exc)
            {
                logger.Error("BarcodeAndScale: Unknown error while reading weight: " + exc.Message);
                // Other failures, such as a port write error or text that fails to parse as a
                // number, are logged and reported as ConnectionError.
                this.errorCode = ScaleErrorCode.ConnectionError;
            }

            return false;
        }

        /// <summary>
        /// Not cleared by failures, so after BeginWeighing returns false this is still the weight
        /// of an earlier successful read.
        /// </summary>
        public int GetWeight()
        {
            return this.lastReceivedWeight;
        }

        public ScaleErrorCode GetErrorCode()
        {
            return errorCode;
        }

        private bool ProcessAnswer(byte[] inputBuffer)
        {
            if (!this.VerifyPacketConsistency(inputBuffer))
            {
                return false;
            }

            this.ParseWeight(inputBuffer);
            return true;
        }

        private bool VerifyPacketConsistency(byte[] inputBuffer)
        {
            if (inputBuffer[inputBuffer.Length - 1] != this.StopByte)
            {
                throw new ScaleException(ScaleErrorCode.UnknownError);
            }

            //jeśli odebraliśmy jeden bajt, to mamy do czynienia z kodem błędu
            if (inputBuffer.Length == 2) //jeden bajt kodu błędu + bajt STOP
            {
                // A two-byte packet is one status character plus the stop byte; known characters
                // set errorCode and return false so BeginWeighing retries, and any other character
                // throws ConnectionError.
                var errorCode = inputBuffer[0];

                switch (errorCode)
                {
                    case (byte)'1': // 1 - waga w trakcie ważenia
                        this.errorCode = ScaleErrorCode.ReadingWeight;
                        return false;
                    case (byte)'2': // 2 - error w trakcie ważenia
                        this.errorCode = ScaleErrorCode.WeightProcessingError;
                        return false;
                    case (byte)'3': // 3 - waga za mała
                        this.errorCode = ScaleErrorCode.WeightTooSmall;
                        return false;
                    case (byte)'5': // 5 - waga w nieprawidłowym zerze
                        this.errorCode = ScaleErrorCode.InvalidWeightZero;
                        return false;

                    default:

                        logger.Debug("ScaleWProtocolDriver: Received invalid error code from scale: " + errorCode);
                        throw new ScaleException(ScaleErrorCode.ConnectionError);
                }
            }

            return true;
        }

        private void ParseWeight(byte[] inputBuffer)
        {
            // Reads five ASCII characters from index 1, skipping the first character after the
            // prefix. Example: "012345" plus CR gives "12345", parsed as 12345; "012.50" gives
            // "12.50", which the int cast truncates to 12. A reply shorter than six bytes makes
            // GetString throw, which BeginWeighing reports as ConnectionError.
            string stringifyWeightFromBuffer = Encoding.ASCII.GetString(inputBuffer, 1, 5);
            logger.Debug($"Parse weight input: {stringifyWeightFromBuffer}");

            int receivedWeight = (int) decimal.Parse(stringifyWeightFromBuffer, CultureInfo.InvariantCulture);

            //jeśli otrzymaliśmy ten sam wynik ważenia co ostatnim razem, to sprawdź czas ostatniego odczytu
            if (receivedWeight == this.lastReceivedWeight)
            {
                //jeśli ten sam wynik był jakiś czas temu, to znaczy że coś jest nie tak i zgłoś awarię wagi
                if ((DateTime.UtcNow - this.lastReceivedWeightTime).TotalMilliseconds < weightChangeVerificationTimeoutInMs)
                {
                    throw new ScaleException(ScaleErrorCode.WeightDoesntChange);
                }
            }

            this.lastReceivedWeight = receivedWeight;
            this.lastReceivedWeightTime = DateTime.UtcNow;
        }

        #endregion
    }
}
