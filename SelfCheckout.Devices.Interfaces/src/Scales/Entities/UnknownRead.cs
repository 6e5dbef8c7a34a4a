namespace SelfCheckout.Devices.Interfaces.Scales.Entities
{
    /// <summary>
    /// A class representing a scale reading not in recognized by current implementation.
    /// </summary>
    public class UnknownRead : ScaleRead
    {
        /// <summary>
        /// The response message from the scale.
        /// </summary>
        public string ScaleResponse { get; }

        /// <summary>
        /// UnknownRead constructor.
        /// </summary>
        /// <param name="scaleResponse">The scale response.</param>
        public UnknownRead(string scaleResponse)
        {
            ScaleResponse = scaleResponse;
        }

        /// <summary>
        /// Overridden ToString() method.
        /// </summary>
        /// <returns>The ToString() value.</returns>
        public override string ToString()
        {
            return GetType().Name ?? "";
        }
    }
}
