namespace SelfCheckout.SecurityScale.Interfaces.Entities
{
    /// <summary>
    /// The category of an item.
    /// </summary>
    public enum SecurityScaleItemClassification
    {
        /// <summary>
        /// Unknown category
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Light weight category
        /// </summary>
        Light = 1,

        /// <summary>
        /// Regular weight category
        /// </summary>
        Regular = 2
    }
}
