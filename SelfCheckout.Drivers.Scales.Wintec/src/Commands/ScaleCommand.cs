/*
 * Sends one text command to the scale. It appends CR LF, logs the request with the control
 * characters shown as <CR> and <LF>, encodes it as ASCII and writes the bytes to the serial port.
 */
using System;
using System.IO.Ports;
using System.Text;
using Core.Multithreading;
using log4net;
using SelfCheckout.Drivers.Scales.Wintec.Helpers;

namespace SelfCheckout.Drivers.Scales.Wintec.Commands {
    internal class ScaleCommand {
        private readonly ILog logger = LogManager.GetLogger(typeof(ScaleCommand));
        public void Execute(SerialPort serialPort, string command) {
            try {
                var request = $"{command}\r\n";
                LoggingHelper.GetLogger().Info("Request packet: "+request.Replace("\r", "<CR>").Replace("\n", "<LF>"));
                var message = Encoding.ASCII.GetBytes(request);
                serialPort.Write(message, 0, message.Length);

            }
            catch (AbandonedBlockingQueueException) { }
            catch (Exception e) {
                // Any exception other than AbandonedBlockingQueueException is logged at debug
                // level and rethrown unchanged. That one is swallowed without logging.
                logger.Debug(e);
                throw;
            }
        }
    }
}
