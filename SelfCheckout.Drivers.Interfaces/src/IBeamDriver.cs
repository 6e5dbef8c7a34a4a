/*
 * Declares a driver contract that turns a beam of a chosen color on, makes it blink for a set
 * time, or turns it off.
 */
namespace SelfCheckout.Drivers.Interfaces
{
    using CashRegister.Base.Interfaces;
    using Base.Interfaces;

    public interface IBeamDriver : IDriver
    {
        void TurnOn(BeamColor beamColor);
        void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds);
        void TurnOff(BeamColor beamColor);
    }
}
