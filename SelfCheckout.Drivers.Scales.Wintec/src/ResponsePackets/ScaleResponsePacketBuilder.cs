/*
 * Collects the raw bytes of one scale response and turns them into a packet object. A reader
 * appends bytes one at a time to the current builder and calls Build when the next packet begins.
 * The subclasses differ only in which packet type Build creates, so the choice of builder decides
 * how the bytes are later parsed.
 */
using System.Collections.Generic;

namespace SelfCheckout.Drivers.Scales.Wintec.ResponsePackets
{
    /// <summary>
    /// Base of the scale response packet builder hierarchy
    /// </summary>
    internal abstract class ScaleResponsePacketBuilder
    {
        protected readonly List<byte> PacketBytes = new List<byte>();
        public abstract ScaleResponsePacket Build();
        public void Append(byte b)
        {
            PacketBytes.Add(b);
        }
    }

    /// <summary>
    /// GarbageResponsePacket builder
    /// </summary>
    internal class GarbageResponsePacketBuilder : ScaleResponsePacketBuilder
    {
        public override ScaleResponsePacket Build()
        {
            // ToArray copies the bytes, so the packet keeps its content even if this builder is
            // appended to later.
            return new GarbageResponsePacket(PacketBytes.ToArray());
        }
    }

    internal class WeightResponsePacketBuilder : ScaleResponsePacketBuilder
    {
        public override ScaleResponsePacket Build()
        {
            return new WeightResponsePacket(PacketBytes.ToArray());
        }
    }

    internal class CommandResponsePacketBuilder : ScaleResponsePacketBuilder
    {
        public override ScaleResponsePacket Build()
        {
            return new CommandResponsePacket(PacketBytes.ToArray());
        }
    }

    internal class SettingsResponsePacketBuilder : ScaleResponsePacketBuilder
    {
        public override ScaleResponsePacket Build()
        {
            return new SettingsResponsePacket(PacketBytes.ToArray());
        }
    }
}
