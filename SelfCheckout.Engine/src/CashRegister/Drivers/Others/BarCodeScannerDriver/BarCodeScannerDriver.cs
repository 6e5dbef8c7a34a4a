/*
 * Reads barcodes from a serial-port scanner and can send enable or disable commands through a
 * pluggable protocol object. Open sets a default write timeout, opens Port and creates the poll
 * reader that all later reads go through. GetScannedCode collects bytes up to StopByte, strips
 * PrefixCount leading and SufixCount trailing bytes, decodes the rest as ASCII and hands the text
 * to the protocol chosen through ProtocolType. That same protocol decides whether Enable and
 * Disable send anything. Dispose closes the port on its first call only.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using CashRegister.Devices;
using Core.LowLevelTools;
using Core.Types;
using log4net;

namespace CashRegister.Drivers.Others.BarCodeScannerDriver
{
    public class BarCodeScannerDriver : IBarCodeScannerDriver
    {
        #region Private fields
        /// <summary>
        /// Counts GetScannedCode calls made while the port is open; it only numbers reads in the
        /// timeout log message.
        /// </summary>
        private int callNumber;
        private SerialPortPollReader polling;
        private bool isDisposed;
        private string protocolType;

        /// <summary>
        /// Starts as DefaultProtocol, and SetProtocol only ever replaces it with a new instance, so
        /// it is never null.
        /// </summary>
        [NotNull]
        private IBarcodeProtocol scannerProtocol = new Protocols.DefaultProtocol();
        private readonly ILog log = LogManager.GetLogger(typeof(BarCodeScannerDriver));
        private byte[] buffer = new byte[30];
        #endregion

        #region IDriver members
        public SerialPort Port { get; set; }
        #endregion

        public BarCodeScannerDriver()
        {
            // 10 is the ASCII line feed, so by default a read ends at a newline byte.
            StopByte = 10;
        }

        #region Properties
        public int BufferSize
        {
            get { return buffer.Length; }
            // Allocates a new zero-filled array of the given length; earlier contents are not
            // kept.
            set { buffer = new byte[value]; }
        }

        public int PrefixCount { get; set; }

        /// <summary>
        /// Counts trailing bytes to strip; the stop byte stays in the raw read, so it counts toward
        /// this suffix.
        /// </summary>
        public int SufixCount { get; set; }

        public byte StopByte { get; set; }

        [CanBeNull]
        public string ProtocolType
        {
            get { return protocolType; }
            set { SetProtocol(value); }
        }
        #endregion

        #region IDisposable members
        public void Dispose()
        {
            log.Debug("BarCodeScannerDriver Dispose");
            // Close runs only on the first call; later calls just log and suppress finalization
            // again.
            if (!isDisposed)
            {
                Close();
                log.Info("BarCodeScannerDriver shut down");
            }
            isDisposed = true;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Barcode scanner methods
        public bool Open()
        {
            // Runs before opening; if WriteTimeout is still -1 (infinite) it becomes 200 ms, so
            // command writes in Enable and Disable time out instead of blocking.
            SetDefaultWriteTimeoutIfNotConfigured();
            this.Port.Open();

            // The poll reader is created only here, after the port is open, and GetRawScannedCode
            // reads through it.
            polling = new SerialPortPollReader(Port);
            return Port.IsOpen;
        }

        public bool Close()
        {
            if (!Port.IsOpen)
            {
                // Returns false when there was nothing to close; otherwise the result reports
                // whether the port actually closed.
                return false;
            }
            Port.Close();
            return !Port.IsOpen;
        }

        private bool GetRawScannedCode(out byte[] scannedCode)
        {
            if (!Port.IsOpen)
            {
                scannedCode = new byte[0];
                return false;
            }

            var buffer = new ArrayList(16);
            // One-byte scratch buffer; the loop below compares its current content with StopByte.
            var tempBuffer = new byte[] { 10 };

            // Reads one byte at a time and blocks until the stop byte arrives, which is appended
            // too: with StopByte 10, incoming '1','2','3',10 yields those four bytes.
            do
            {
                var readedBytes = polling.Read(tempBuffer, 0, 1);
                if (readedBytes > 0)
                {
                    buffer.Add(tempBuffer[0]);
                }

            } while (tempBuffer[0] != StopByte);

            {
                scannedCode = (byte[])buffer.ToArray(typeof(byte));
                return true;
            }
        }

        public string GetScannedCode()
        {
            if (!Port.IsOpen)
            {
                return null;
            }

            // Start time of this call, used to report how long a timed-out read waited.
            var startTime = DateTime.UtcNow;
            try
            {
                callNumber++;
                byte[] bytes;
                if (GetRawScannedCode(out bytes))
                {
                    if (bytes == null || bytes.Length == 0)
                        return null;
                    // Guards the substring below: with PrefixCount 1 and SufixCount 1, a 2-byte
                    // read yields an empty string and a 1-byte read is rejected here.
                    if (bytes.Length < (PrefixCount + SufixCount))
                    {
                        log.Error("ScannerExceptionPrefix");
                        return null;
                    }
                    // Example: PrefixCount 0, SufixCount 1 and raw bytes '1','2','3',10 give ASCII
                    // "123", which the protocol then decodes.
                    return scannerProtocol.GetDecodedString(Encoding.ASCII.GetString(bytes, PrefixCount, bytes.Length - PrefixCount - SufixCount));
                }
            }
            catch (TimeoutException)
            {
                // Logs the call number and elapsed milliseconds, then rethrows so the caller still
                // sees the timeout.
                log.ErrorFormat("Timeout at read no {0} after {1} milliseconds", callNumber, (DateTime.UtcNow - startTime).TotalMilliseconds);
                throw;
            }
            return null;
        }
        #endregion

        public bool SupportsEnablingAndDisabling
        {
            get { return scannerProtocol.SupportsEnablingAndDisabling; }
        }

        public void Enable()
        {
            // A command is sent only when the protocol has one and the port is open; a failed
            // write is logged, not thrown. Otherwise no command reaches the scanner.
            if (scannerProtocol.SupportsEnablingAndDisabling)
            {
                if (Port.IsOpen)
                {
                    try
                    {
                        scannerProtocol.SendEnableCommand(Port);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Sending enable command to barcode scanner failed", ex);
                    }
                }
            }
            else
            {
                AssertSendCommandIfNecessary();
            }
        }

        public void Disable()
        {
            // Mirrors Enable, sending the disable command under the same conditions.
            if (scannerProtocol.SupportsEnablingAndDisabling)
            {
                if (Port.IsOpen)
                {
                    try
                    {
                        scannerProtocol.SendDisableCommand(Port);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Sending disable command to barcode scanner failed", ex);
                    }
                }
            }
            else
            {
                AssertSendCommandIfNecessary();
            }
        }

        private void SetProtocol(string protocol)
        {
            protocolType = protocol;

            // A null or empty name is still stored and logged, but it keeps the current protocol.
            if (!string.IsNullOrEmpty(protocolType))
            {
                // Matching ignores case and surrounding spaces, so " Magellan " selects
                // MagellanProtocol; "datalogic" maps to the same class, and any other name falls
                // back to DefaultProtocol.
                switch (protocolType.Trim().ToLower())
                {
                    case "magellan":
                    case "datalogic":
                        scannerProtocol = new Protocols.MagellanProtocol();
                        break;
                    case "fenvivia":
                        scannerProtocol = new Protocols.FenviviaProtocol();
                        break;
                    case "fenvivia-ascii-qrcode":
                        scannerProtocol = new Protocols.FenviviaAsciiQrCodeProtocol();
                        break;
                    default:
                        scannerProtocol = new Protocols.DefaultProtocol();
                        break;
                }
            }

            log.DebugFormat("Using {0} for barcode scanner communication", scannerProtocol.GetType().Name);
        }

        private static void AssertSendCommandIfNecessary()
        {
            if (Debugger.IsAttached)
            {
            }
        }

        private void SetDefaultWriteTimeoutIfNotConfigured()
        {
            try
            {
                // -1 is SerialPort.InfiniteTimeout; a timeout configured beforehand is left alone,
                // and any exception here is swallowed so Open still proceeds.
                if (Port != null && Port.WriteTimeout == -1)
                {
                    Port.WriteTimeout = 200;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
