/*
 * Builds the scale's text commands from typed arguments and sends each one through a new
 * ScaleCommand on the serial port given at construction. No reply is read here; the communication
 * controller matches replies separately.
 */
using System.IO.Ports;
using Core.Types;
using SelfCheckout.Drivers.Scales.Wintec.Entities;

namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    internal class ScaleCommandProcessor : IScaleCommandProcessor
    {
        private readonly SerialPort port;

        public ScaleCommandProcessor(SerialPort port)
        {
            this.port = port;
        }

        public void Tare(long tare)
        {
            // The tare arrives in its storage form, is turned back into a Decimal3 and is
            // formatted with ToInvariantString after the YTARE keyword.
            new ScaleCommand().Execute(port, $"YTARE {Decimal3.FromDBStorageType(tare).ToInvariantString()}");
        }

        public void ResumeSendingWeights()
        {
            new ScaleCommand().Execute(port, $"RESUME");
        }

        public void WriteScaleSettings(ScaleSettings settings) {
            // SETALL fields are space-separated in a fixed order: PrecisionAccuracy as its integer
            // value, then FullRange and MidRange each divided by 1000, BitsAfterDecimalPoint, and
            // finally the single and double precision division indexes.
            var body = $"SETALL" +
                                     $" {(int) settings.PrecisionAccuracy} " +
                                     $"{settings.FullRange/1000} {settings.MidRange/1000} " +
                                     $"{settings.BitsAfterDecimalPoint} " +
                                     $"{settings.IndexOfDivisionValueForSinglePrecision} {settings.IndexOfDivisionValueForDoublePrecision}";

            new ScaleCommand().Execute(port, body);
        }

        public void SendDirectCommand(string commandBody) {
            new ScaleCommand().Execute(port, commandBody);
        }
    }
}
