namespace SelfCheckout.Devices.Interfaces.Scales.Entities
{
    /// <summary>
    /// A class representing a timeout while reading from a scale.
    /// </summary>
    public class TimeoutRead : ScaleRead
    {
        /// <summary>
        /// Timeout.
        /// </summary>
        public int Timeout { get; }

        /// <summary>
        /// TimeoutRead constructor.
        /// </summary>
        /// <param name="timeout">Timeout.</param>
        public TimeoutRead(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// Overridden ToString() method.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name ?? "";
        }
    }
}
