/*
 * The outgoing scale commands (tare, resume weight sending, write settings and raw text), so the
 * communication controller can send them and match the replies itself.
 */
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Drivers.Scales.Wintec.Entities;

namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    internal interface IScaleCommandProcessor
    {
        void Tare(long tare);

        void ResumeSendingWeights();

        void WriteScaleSettings(ScaleSettings settings);

        void SendDirectCommand(string command);
    }
}
