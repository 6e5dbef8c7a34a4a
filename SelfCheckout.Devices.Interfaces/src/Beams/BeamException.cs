using System;

namespace SelfCheckout.Devices.Interfaces.Beams
{
    /// <summary>
    /// Beam exception.
    /// </summary>
    public class BeamException : Exception
    {
        /// <summary>
        /// Beam Exception constructor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public BeamException(string message) : base(message)
        { }
    }
}
