/*
 * Defines a two-valued signal and a driver contract that has Start and sends old and new state
 * pairs to observers; a separate interface sets the driver's state.
 */
using System;
using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces.Sensors
{
    public enum BinarySignal
    {
        Zero,
        One
    }

    public interface ISensorDriverStateManipulator<in T>
    {
        void SetState(T newState);
    }

    public interface ISensorDriver<T> : IDriver, IObservable<SensorDriverStateChange<T>>
    {
        void Start();
    }
}
