/*
 * Declares matching device and driver contracts for a beam light, each able to turn on, blink for
 * a given number of milliseconds, or turn off a given BeamColor.
 */
using CashRegister.Base.Interfaces;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces.Beams
{
    public interface IBeam : IDevice
    {
        void TurnOn(BeamColor beamColor);
        void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds);
        void TurnOff(BeamColor beamColor);
    }

    public interface IBeamDriver : IDriver
    {
        void TurnOn(BeamColor beamColor);
        void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds);
        void TurnOff(BeamColor beamColor);
    }
}
