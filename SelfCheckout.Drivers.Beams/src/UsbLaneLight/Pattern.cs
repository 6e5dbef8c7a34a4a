namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    /// <summary>
    /// The light pattern.
    /// </summary>
    public enum Pattern : byte
    {
        /// <summary>
        /// Specified for lights-out.
        /// </summary>
        OFF_STATIC = 0,
        /// <summary>
        /// Specified for lighting continuation.
        /// </summary>
        ON_STATIC,
        /// <summary>
        /// Pattern1 repeat lighting.
        /// </summary>
        PATT_MOVE1,
        /// <summary>
        /// Pattern2 repeat lighting.
        /// </summary>
        PATT_MOVE2,
        /// <summary>
        /// Pattern3 repeat lighting. *
        /// </summary>
        PATT_MOVE3,
        /// <summary>
        /// Pattern4 repeat lighting.
        /// </summary>
        PATT_MOVE4,
        /// <summary>
        /// Pattern used to indicate save condition.
        /// </summary>
        PATT_KEEP = 9
    }
}
