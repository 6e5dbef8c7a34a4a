/*
 * Declares a scale driver contract that returns weight and tare results as integers, plus an
 * exception that carries a ScaleErrorCode.
 */
using System;
using CashRegister.Base.Interfaces;

namespace SelfCheckout.Drivers.Interfaces
{
    public interface ISecurityScaleDriver : CashRegister.Base.Interfaces.IDriver
    {
        int GetWeight();

        int Tare();
    }

    public class ScaleException : Exception
    {
        public ScaleErrorCode ErrorCode { get; }

        /// <summary>
        /// With only a code given, the message is an empty string.
        /// </summary>
        public ScaleException(ScaleErrorCode errorCode) : this(errorCode, string.Empty)
        {}

        public ScaleException(ScaleErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
