/*
 * Parses the beam's 8-byte command reply: IsValid checks the exact length, the "RET:" prefix and
 * the closing CR LF (13, 10), and GetSuccess reads the two status bytes as "OK".
 */
using System.Collections.Generic;

namespace SelfCheckout.Drivers.Beams.Wintec.ResponsePackets
{
    internal class CommandResponsePacket : BeamResponsePacket
    {
        public bool GetSuccess()
        {
            // Reads indexes 4 and 5 directly, so call it only after IsValid returns true.
            return InputBuffer[4] == 'O' && InputBuffer[5] == 'K';
        }

        public override bool IsValid()
        {
            return InputBuffer.Count == ExpectedLength
                && InputBuffer[0] == 'R'
                && InputBuffer[1] == 'E'
                && InputBuffer[2] == 'T'
                && InputBuffer[3] == ':'
                && InputBuffer[6] == 13
                && InputBuffer[7] == 10;
        }

        public CommandResponsePacket(IList<byte> inputBuffer) : base(inputBuffer)
        {}

        private static int ExpectedLength { get; } = 8;
    }
}
