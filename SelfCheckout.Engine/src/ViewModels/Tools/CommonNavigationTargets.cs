/*
 * String names of screens for INavigationService.NavigateTo(string); each constant's value equals
 * its own name, so a renamed constant and its value should be kept in step, or lookups by the old
 * text will no longer match.
 */
namespace SelfCheckout.Engine.ViewModels.Tools
{
    /// <summary>
    /// These are const, so their values are copied into calling assemblies at compile time, and
    /// changing a value means rebuilding those callers.
    /// </summary>
    public static class CommonNavigationTargets
    {
        /// <summary>
        /// Idle and AwaitingCustomer are different names, as are Payment and PaymentSelection; pick
        /// the exact screen meant.
        /// </summary>
        public const string Idle = "Idle";
        public const string Attendant = "Attendant";
        public const string Payment = "Payment";
        public const string PaymentSelection = "PaymentSelection";
        public const string VoidAnyEntry = "VoidAnyEntry";
        public const string ScoLock = "ScoLock";
        public const string AwaitingCustomer = "AwaitingCustomer";
        public const string Receipt = "Receipt";
        public const string ManualCodeEntry = "ManualCodeEntry";
        public const string WeightArticle = "WeightArticle";
        public const string AwaitingForAttendant = "AwaitingForAttendant";
        public const string AgeVerification = "AgeVerification";
        public const string LoyaltyCardScan = "LoyaltyCardScan";
        public const string YesNoInput = "YesNoInput";
        public const string Selection = "Selection";
        /// <summary>
        /// OnlineProductsTree and ProductTree are two different screen names.
        /// </summary>
        public const string OnlineProductsTree = "OnlineProductsTree";
        public const string ProductTree = "ProductTree";
        public const string SellingOnlineProduct = "SellingOnlineProduct";
        public const string DocumentPluInput = "DocumentPluInput";
        public const string AddMultipleItems = "AddMultipleItems";
        public const string AskForLoyaltyCardView = "AskForLoyaltyCardView";
        public const string VisualVerifyItem = "VisualVerifyItem";
        public const string ChangeLanguage = "ChangeLanguage";
        public const string ReadNfcCode = "ReadNfcCode";
        public const string DiscountDetails = "DiscountDetails";
        /// <summary>
        /// AlphaNumericInput, IntInput and NumericInput are three separate input screens.
        /// </summary>
        public const string AlphaNumericInput = "AlphaNumericInput";
        public const string IntInput = "IntInput";
        public const string WelcomeMessage = "WelcomeMessage";
        public const string NumericInput = "NumericInput";
        public const string Message = "Message";
        public const string LoginPasswordAuth = "LoginPasswordAuth";
        public const string PriceCheck = "PriceCheck";
    }
}
