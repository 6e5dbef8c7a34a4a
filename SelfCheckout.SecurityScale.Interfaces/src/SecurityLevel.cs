namespace SelfCheckout.SecurityScale.Interfaces
{
    /// <summary>
    /// Operation level of the loss prevention system
    /// </summary>
    public enum SecurityLevel
    {
        /// <summary>
        /// No security checks are performed. All scan operations are a controlled trust.
        /// </summary>
        None = 0,

        /// <summary>
        /// Security checks are performed at the transaction item level (possibly based on throttling or other models).
        /// </summary>
        SelectiveTransactionCheck = 1,

        /// <summary>
        /// Security checks are performed at the article level (for individual item codes that have been earmarked).
        /// </summary>
        SelectiveArticleCheck = 2,

        /// <summary>
        /// All scan operations result in a security check.
        /// </summary>
        Full = 3,

        /// <summary>
        /// An attendant serves the lane (attended mode): the scale is not checked.
        /// </summary>
        Assisted = 4
    }
}
