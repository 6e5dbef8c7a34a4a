/*
 * PC speaker driver contract that beeps at a given pitch for a given length.
 */
using System;
using CashRegister.Base.Interfaces;
using CashRegister.Devices;

namespace CashRegister.Drivers.Others.W32PcSpeaker
{
    public interface IPcSpeakerDriver : IDriver, IDisposable
    {
        void Beep(int pitch, int length);
    }
}
