/*
 * String constants that name navigation targets for the security-scale screens. Each value is
 * spelled exactly like its constant name, so callers share one spelling for each target.
 */
namespace SelfCheckout.SecurityScale.ViewModels
{
    internal static class SecurityScaleNavigationTargets
    {
        public const string AttendantSecurityScale = "AttendantSecurityScale";
        public const string CustomerSecurityScale = "CustomerSecurityScale";
        public const string CustomerOwnBag = "CustomerOwnBag";
        public const string CustomerInitialBasket = "CustomerInitialBasket";
        public const string WeightManagementManualCodeEntry = "WeightManagementManualCodeEntry";
    }
}
