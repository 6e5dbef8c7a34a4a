namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    /// <summary>
    /// Unit color.
    /// </summary>
    public enum UnitColor : byte
    {
        /// <summary>
        /// Specifies Red color.
        /// </summary>
        UPT_RED = 0x0A,
        /// <summary>
        /// Specifies Yellow color.
        /// </summary>
        UPT_YEL,
        /// <summary>
        /// Specifies Green color.
        /// </summary>
        UPT_GRN,
        /// <summary>
        /// Specifies Blue color.
        /// </summary>
        UPT_BLU,
        /// <summary>
        /// Specifies a color not selected to validate that the light is off..
        /// </summary>
        UPT_CLR
    }
}
