/*
 * Declares a disposable scale device that reports a weight reading and an error code.
 */
using CashRegister.Base.Interfaces;
using System;

namespace SelfCheckout.Devices.Interfaces
{
    public interface IScale: IDevice, IDisposable
    {
        bool Weight();
        int GetWeight();
        ScaleErrorCode GetErrorCode();
    }
}
