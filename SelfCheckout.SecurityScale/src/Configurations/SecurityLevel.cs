namespace SelfCheckout.SecurityScale.Configurations
{
    /// <summary>
    /// The list of available security scale levels.
    /// </summary>
    public enum SecurityLevel
    {
        /// <summary>
        /// The system does not check the security
        /// </summary>
        None = 0,

        /// <summary>
        /// the system checks the receipt only
        /// </summary>
        SelectiveTransactionCheck = 1,

        /// <summary>
        /// the system checks the receipt, then a random item
        /// on the basket
        /// </summary>
        SelectiveArticleCheck = 2,

        /// <summary>
        /// The system checks the receipt and all items on the basket
        /// </summary>
        Full = 3
    }
}
