/*
 * Colors a beam can be set to, including All, None and a combined red-and-green value.
 */
namespace SelfCheckout.Base.Interfaces
{
    public enum BeamColor
    {
        All,
        Green,
        Red,
        Orange,
        Blue,
        Yellow,
        None,
        RedAndGreen,
        /// <summary>
        /// These upper-case aliases share the values of Orange and Yellow, so they compare equal to
        /// them.
        /// </summary>
        ORANGE = Orange,
        YELLOW = Yellow
    }
}
