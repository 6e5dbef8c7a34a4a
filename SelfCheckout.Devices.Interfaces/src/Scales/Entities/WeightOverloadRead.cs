namespace SelfCheckout.Devices.Interfaces.Scales.Entities
{
    /// <summary>
    /// A class representing scale readings where the weight is above the limits the scale can handle.
    /// </summary>
    public class WeightOverloadRead : ScaleRead
    {
        /// <summary>
        /// The response message from the scale.
        /// </summary>
        public string ScaleResponse { get; }

        /// <summary>
        /// WeightOverloadRead constructor.
        /// </summary>
        /// <param name="scaleResponse">The scale response message.</param>
        public WeightOverloadRead(string scaleResponse)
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
