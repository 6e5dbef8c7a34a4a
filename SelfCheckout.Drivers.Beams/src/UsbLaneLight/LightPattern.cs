namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    /// <summary>
    /// Pattern to be used in setting the USB Lane Light.
    /// </summary>
    public enum LightPattern
    {
        /// <summary>
        /// Specifies none of the patterns of lighting.
        /// </summary>
        None,

        /// <summary>
        /// Turned off.
        /// </summary>
        Pattern1,

        /// <summary>
        /// Specified for lighting continuation.
        /// </summary>
        Pattern2,

        /// <summary>
        /// Pattern1 repeat lighting.
        /// </summary>
        Pattern3,

        /// <summary>
        /// Pattern2 repeat lighting.
        /// </summary>
        Pattern4
    }
}
