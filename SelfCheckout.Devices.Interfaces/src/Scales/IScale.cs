using System;
using CashRegister.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace SelfCheckout.Devices.Interfaces.Scales
{
    public interface IScale : IDevice
    {
        bool IsContinuousScaleReadSupported { get; }
        IObservable<ScaleRead> Notify { get; }

        /// <summary>
        /// A method for requesting a weighing operation.
        /// </summary>
        bool Weight();

        /// <summary>
        /// A method for getting current value of weight measured by the scale.
        /// </summary>
        int GetWeight();

        /// <summary>
        /// A method for getting current scale error.
        /// </summary>
        ScaleErrorCode GetErrorCode();
    }
}
