/*
 * Sends pager signals as newline-terminated ASCII text commands over a serial port. SendSignal
 * formats a BEEP command and passes it to Write, which opens the port on first use and sends CLEAR
 * ahead of the first command. If opening fails, this and every later write is dropped. Port must
 * be assigned before any call.
 */
using log4net;
using SelfCheckout.Devices.Interfaces.Pagers;
using System;
using System.IO.Ports;
using System.Text;

namespace SelfCheckout.Drivers.Others.Pagers
{
    class SolvonorPager : IPagerDriver
    {
        public SerialPort Port { get; set; }

        private bool wasDeviceInitialized = false;

        private bool initializationFailed = false;

        private readonly ILog log = LogManager.GetLogger(typeof(SolvonorPager));

        public void SendSignal(Signal signal)
        {
            // Each duration is converted to whole tenths of a second, rounded down and written in
            // hex: 1550 ms gives 15.5, then 15, then "F". Mode is written as a decimal integer.
            string text = $"BEEP {signal.DiodeNumber} {(int)Math.Floor(signal.VibrationTimeInMs / 100d):X} {(int)Math.Floor(signal.RestTimeInMs / 100d):X} {(int)Math.Floor(signal.SignalTimeInMs / 100d):X} {(int)Math.Floor(signal.LightTimeInMs / 100d):X} {(int)signal.Mode}";
            Write(text);
        }

        public void Dispose()
        {
            try
            {
                if (Port.IsOpen)
                {
                    Port.Close();
                }
                Port.Dispose();
            }
            catch
            {
                log.Error("Error while disposing COM port!");
            }
        }

        private void Write(string text)
        {
            // Opening is attempted only once, and a failure is never retried.
            if (!wasDeviceInitialized && !initializationFailed)
            {
                try
                {
                    Port.Open();
                    // Set before the nested Write("CLEAR") so that the nested call skips this
                    // block instead of recursing.
                    wasDeviceInitialized = true;
                    Write("CLEAR");
                }
                catch
                {
                    log.Error("Brak komunikacji z pagerem");
                    initializationFailed = true;
                }
            }

            if (!initializationFailed)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text + "\n");

                try
                {
                    // Write errors are only logged, so the caller is never told a signal was lost.
                    Port.Write(bytes, 0, bytes.Length);
                }
                catch
                {
                    log.Error("Error while writing to COM port!");
                }
            }
        }
    }
}
