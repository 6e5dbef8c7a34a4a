using System.Collections.Generic;

namespace SelfCheckout.Drivers.Scales.Wintec.ResponsePackets
{
    /// <summary>
    /// This class holds some garbage response packet that was received from the scale
    /// which does not correspond to any protocol element (e.g. these are leftovers of
    /// diplay content).
    /// Probably we don't even need this class, since there is no meaningful data in such packets,
    /// but we may introduce some logging based on this class, if we need it.
    /// </summary>
    internal class GarbageResponsePacket : ScaleResponsePacket
    {

        public GarbageResponsePacket(IList<byte> inputBuffer)
            : base(inputBuffer)
        {

        }

        public override bool IsValid() => false;
    }
}
