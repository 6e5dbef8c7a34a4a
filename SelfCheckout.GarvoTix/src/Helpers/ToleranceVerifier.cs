/*
 * Decides whether an unknown weighing lies close enough to the expected weighing. An item-specific
 * permille tolerance is looked up first, and only when none applies does the check fall back to
 * the global fixed tolerance.
 */
using CashRegister.Entities;
using SelfCheckout.GarvoTix.Configurations;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Helpers;

namespace SelfCheckout.GarvoTix.Helpers
{
    internal class ToleranceVerifier
    {
        public static bool CanAcceptUnknownWeighing(int weighing, int expectedWeighing, SecurityScaleItem localItem, SignalItemAddRequest signalItemAddRequest, int globalTolerance)
        {
            int? tolerancePermille = GetTolerancePermille(localItem, signalItemAddRequest);
            if(tolerancePermille != null)
            {
                return WeighingHelpers.IsWeighingAcceptable(expectedWeighing, weighing, tolerancePermille.Value);
            }

            return WeighingHelpers.IsWeighingForFixedToleranceAcceptable(expectedWeighing, weighing, globalTolerance);
        }

        /// <summary>
        /// Sources are tried in priority order and the first match wins: article permille, then the
        /// configured tolerance for scanned weighed items, then the local item's tolerance.
        /// </summary>
        private static int? GetTolerancePermille(SecurityScaleItem localItem, SignalItemAddRequest signalItemAddRequest)
        {
            // A zero or negative article tolerance counts as unset and falls through.
            if (signalItemAddRequest.Article.WeightTolerancePermille > 0)
            {
                return signalItemAddRequest.Article.WeightTolerancePermille;
            }

            if (signalItemAddRequest.PluInputMode == PluInputMode.ScannedPlu && IsWeighingExpectationDefined(signalItemAddRequest) && GarvoTixConfiguration.Instance.Behaviors.CheckItem.BarcodeScannedWeighedItemsTolerance > 0)
            {
                // The configured value is scaled by ten into permille, e.g. 5 becomes 50.
                return GarvoTixConfiguration.Instance.Behaviors.CheckItem.BarcodeScannedWeighedItemsTolerance * 10;
            }

            // Any non-null local tolerance is used, even zero, so the global fallback is then
            // skipped.
            if (localItem.Tolerance != null)
            {
                return localItem.Tolerance * 10;
            }

            return null;
        }

        private static bool IsWeighingExpectationDefined(SignalItemAddRequest signalItemAddRequest)
        {
            // Either a security weight or a weighing item counts as a defined expectation; the out
            // values are discarded.
            return signalItemAddRequest.HasSecurityWeight(out int _) || signalItemAddRequest.IsWeighingItem(out int _);
        }
    }
}
