using System;

namespace SelfCheckout.Devices.Interfaces
{
    /// <summary>
    /// Nfc Read Timeout Exception.
    /// </summary>
    public class NfcReadTimeoutExcpetion : Exception
    {
        /// <summary>
        /// NfcReadTimeoutExcpetion constructor with default reason set in the Message value.
        /// </summary>
        public NfcReadTimeoutExcpetion()
        {
        }
    }
}
