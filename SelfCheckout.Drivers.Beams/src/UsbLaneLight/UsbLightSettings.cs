namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    /// <summary>
    /// USB Lane light settings
    /// </summary>
    internal static class UsbLightSettings
    {
        /// <summary>
        /// The pitch1 key
        /// </summary>
        public const string Pitch1Key = "Pitch1";

        /// <summary>
        /// The pitch2 key
        /// </summary>
        public const string Pitch2Key = "Pitch2";

        /// <summary>
        /// Gets the Pitch1.
        /// </summary>
        /// <value>
        /// The Pitch1.
        /// </value>
        public static BuzzerPitch Pitch1 => BuzzerPitch.BUZ_PITCH1;

        /// <summary>
        /// Gets the Pitch2.
        /// </summary>
        /// <value>
        /// The Pitch2.
        /// </value>
        public static BuzzerPitch Pitch2 => BuzzerPitch.BUZ_PITCH_OFF;
    }
}
