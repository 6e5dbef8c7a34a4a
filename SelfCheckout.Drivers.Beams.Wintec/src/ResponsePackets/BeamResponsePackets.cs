/*
 * Models the packets the read thread produces: a builder collects bytes one at a time, and Build
 * wraps a copy of them in a packet. Garbage packets are never valid. For logging, ToString decodes
 * the bytes as ASCII and shows CR and LF as markers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelfCheckout.Drivers.Beams.Wintec.ResponsePackets
{
    internal abstract class BeamResponsePacket
    {
        protected readonly IList<byte> InputBuffer;

        public abstract bool IsValid();

        public override string ToString()
        {
            return Encoding.ASCII.GetString(InputBuffer.ToArray(), 0, InputBuffer.Count).Replace("\r", "<CR>").Replace("\n", "<LF>");
        }

        protected BeamResponsePacket(IList<byte> inputBuffer)
        {
            InputBuffer = inputBuffer;
        }
    }

    internal class GarbageResponsePacket : BeamResponsePacket
    {
        public GarbageResponsePacket(IList<byte> inputBuffer) : base(inputBuffer)
        {
        }

        public override bool IsValid()
        {
            return false;
        }
    }

    internal abstract class BeamResponsePacketBuilder
    {
        protected readonly List<byte> PacketBytes = new List<byte>();
        public abstract BeamResponsePacket Build();

        public void Append(byte b)
        {
            PacketBytes.Add(b);
        }
    }

    internal class GarbageResponsePacketBuilder : BeamResponsePacketBuilder
    {
        public override BeamResponsePacket Build()
        {
            // ToArray copies the bytes, so later Append calls on this builder don't change the
            // built packet.
            return new GarbageResponsePacket(PacketBytes.ToArray());
        }
    }
    
    internal class CommandResponsePacketBuilder : BeamResponsePacketBuilder
    {
        public override BeamResponsePacket Build()
        {
            return new CommandResponsePacket(PacketBytes.ToArray());
        }
    }
}
