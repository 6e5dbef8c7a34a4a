/*
 * Sends one text command over the serial port and returns what the given result provider reports.
 * The command gets a CR LF terminator and is encoded as ASCII, so characters outside ASCII go out
 * as '?'. Execute returns a success flag, while ExecuteAndGetResponse returns the reply text; a
 * shutdown while waiting gives false or an empty string.
 */
using System.IO.Ports;
using System.Text;
using Core.Multithreading;
using log4net;

namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal class BeamCommand
    {
        private readonly ILog log = LogManager.GetLogger(typeof(BeamCommand));

        public BeamCommandResult Execute(SerialPort serialPort, string command, BeamCommandResultProvider resultProvider)
        {
            try
            {
                var request = command + "\r\n";
                // CR and LF are logged as <CR> and <LF> so the entry stays on one line.
                log.InfoFormat("Request packet: {0}", request.Replace("\r", "<CR>").Replace("\n", "<LF>"));

                var requestBytes = Encoding.ASCII.GetBytes(request);
                serialPort.Write(requestBytes, 0, requestBytes.Length);
                return resultProvider.GetResult();
            }
            catch (AbandonedBlockingQueueException)
            {
                return new BeamCommandResult
                {
                    Success = false
                };
            }
        }

        public string ExecuteAndGetResponse(SerialPort serialPort, string command, BeamCommandResultProvider resultProvider)
        {
            try
            {
                var request = command + "\r\n";
                log.InfoFormat("Request packet: {0}", request.Replace("\r", "<CR>").Replace("\n", "<LF>"));

                var requestBytes = Encoding.ASCII.GetBytes(request);
                serialPort.Write(requestBytes, 0, requestBytes.Length);
                return resultProvider.GetStringResult();
            }
            catch (AbandonedBlockingQueueException)
            {
                return "";
            }
        }
    }
}
