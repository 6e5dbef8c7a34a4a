/*
 * Contract for anything that receives a parsed command response packet.
 */
using SelfCheckout.Drivers.Beams.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal interface ICommandResponsePacketObserver
    {
        void Notify(CommandResponsePacket commandResponse);
    }
}
