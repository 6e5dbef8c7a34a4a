namespace SelfCheckout.Engine
{
    /// <summary>
    ///     Constants with KEYS to styles.
    /// </summary>
    public static class StyleKeys
    {
        /// <summary>
        ///     Style used for highlighting specific part of TextBlock control.
        /// </summary>
        public const string ProductTreeSearchViewItemLabelHighlight =
            "Styles.ProductTreeSearchView.ItemLabel.Highlight";
    }
}
