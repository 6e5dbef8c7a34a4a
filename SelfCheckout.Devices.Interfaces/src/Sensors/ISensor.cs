/*
 * A sensor sends SensorStateChange notifications to its observers and exposes a replaceable
 * driver; a separate interface sets a sensor's state directly.
 */
using CashRegister.Base.Interfaces;
using System;

namespace SelfCheckout.Devices.Interfaces.Sensors
{
    public interface ISensorStateManipulator<T>
    {
        void SetState(T newState);
    }

    public interface ISensor<TSignal> : IDevice, IObservable<SensorStateChange<TSignal>>
    {
        ISensorDriver<TSignal> Driver { get; set; }
    }
}
