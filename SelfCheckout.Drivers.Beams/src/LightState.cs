namespace SelfCheckout.Drivers.Beams
{
    /// <summary>
    /// Current state of the beam.
    /// </summary>
    public enum LightState
    {
        /// <summary>
        /// Turned off.
        /// </summary>
        Off,
        /// <summary>
        /// Turned on.
        /// </summary>
        On,
        /// <summary>
        /// Blinking.
        /// </summary>
        Blinking
    }
}
