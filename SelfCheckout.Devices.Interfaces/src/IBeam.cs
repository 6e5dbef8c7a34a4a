/*
 * Declares a disposable device contract for a light beam that can be switched on, blinked for a
 * given number of milliseconds, or switched off, each per BeamColor.
 */
using CashRegister.Base.Interfaces;
using SelfCheckout.Base.Interfaces;
using System;

namespace SelfCheckout.Devices.Interfaces
{
    public interface IBeam : IDevice, IDisposable
    {
        void TurnOn(BeamColor beamColor);

        void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds);

        void TurnOff(BeamColor beamColor);
    }
}
