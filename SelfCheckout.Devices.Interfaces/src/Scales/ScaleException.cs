using System;
using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces.Scales
{
    /// <summary>
    /// A scale error exception.
    /// </summary>
    public class ScaleException : Exception
    {
        /// <summary>
        /// The scale error code.
        /// </summary>
        /// <value>The error code.</value>
        public ScaleErrorCode ErrorCode { get; }

        /// <summary>
        /// Scale exception constructor.
        /// </summary>
        /// <param name="errorCode">The scale error code.</param>
        public ScaleException(ScaleErrorCode errorCode) : this(errorCode, string.Empty)
        { }

        /// <summary>
        /// Scale exception constructor with explicit exception message.
        /// </summary>
        /// <param name="errorCode">The scale error code.</param>
        /// <param name="message">The exception message.</param>
        public ScaleException(ScaleErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
