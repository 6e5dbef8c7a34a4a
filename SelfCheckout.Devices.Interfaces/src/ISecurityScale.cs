/*
 * Declares a disposable security scale that reports its weight and offers a tare returning an int.
 */
using CashRegister.Base.Interfaces;
using System;

namespace SelfCheckout.Devices.Interfaces
{
    public interface ISecurityScale : IDevice, IDisposable
    {
        int GetWeight();
        int Tare();
    }
}
