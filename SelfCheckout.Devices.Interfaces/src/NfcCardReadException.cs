using System;

namespace SelfCheckout.Devices.Interfaces
{
    /// <summary>
    /// Nfc card reading exception.
    /// </summary>
    public class NfcCardReadException : Exception
    {
        private readonly string _msg;

        /// <summary>
        /// Nfc Card Read Exception constructor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public NfcCardReadException(string message)
        {
            _msg = message;
        }

        /// <summary>
        /// Override exception message.
        /// </summary>
        public override string Message
        {
            get { return _msg; }
        }
    }
}
