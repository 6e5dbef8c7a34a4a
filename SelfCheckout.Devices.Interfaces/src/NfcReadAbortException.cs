using System;

namespace SelfCheckout.Devices.Interfaces
{
    /// <summary>
    /// A Nfc Abort Exception.
    /// </summary>
    public class NfcReadAbortException : TimeoutException
    {
        /// <summary>
        /// Nfc Read Abort Exception constructor.
        /// </summary>
        public NfcReadAbortException()
        { }
    }
}
