using System;

namespace SelfCheckout.Devices.Interfaces.Scales.Entities
{
    /// <summary>
    /// A base class representing a reading from a scale.
    /// </summary>
    public class ScaleRead
    {
        /// <summary>
        /// Read time of this instance.
        /// </summary>
        public DateTime ReadTime { get; } = DateTime.Now;

        /// <summary>
        /// ScaleRead constructor.
        /// </summary>
        protected ScaleRead()
        { }
    }
}
