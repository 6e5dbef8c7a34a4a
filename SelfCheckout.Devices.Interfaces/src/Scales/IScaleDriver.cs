using System;
using CashRegister.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace SelfCheckout.Devices.Interfaces.Scales
{
    /// <summary>
    /// Scale device driver interface.
    /// </summary>
    public interface IScaleDriver : IDriver
    {
        /// <summary>
        /// Flag which indicates if driver supports continuous scale read
        /// </summary>
        bool IsContinuousScaleReadSupported { get; }

        /// <summary>
        /// The notifier
        /// </summary>
        IObservable<ScaleRead> Notify { get; }

        /// <summary>
        /// A method for requesting a weighing operation.
        /// </summary>
        bool BeginWeighing();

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
