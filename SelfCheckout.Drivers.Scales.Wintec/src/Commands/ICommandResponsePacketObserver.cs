/*
 * Receives the response packet for the one command it awaits.
 */
using SelfCheckout.Drivers.Scales.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    interface ICommandResponsePacketObserver
    {
        void Notify(CommandResponsePacket commandResponse);
    }
}
