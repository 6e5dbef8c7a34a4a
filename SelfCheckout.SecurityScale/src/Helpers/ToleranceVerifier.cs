/*
 * Decides whether a measured weighing matches the expected weighing for an item. It looks for a
 * per-mille tolerance in order: first the article's own tolerance, then the configured tolerance
 * for barcode-scanned weighed items, then the item's tolerance. If none of these applies, the
 * global tolerance is checked as a fixed amount instead of a relative one.
 */
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Helpers;

namespace SelfCheckout.SecurityScale.Helpers
{
    internal class ToleranceVerifier
    {
        public static bool CanAcceptUnknownWeighing(int weighing, int expectedWeighing, SecurityScaleItem localItem, SignalItemAddRequest signalItemAddRequest, int globalTolerance)
        {
            var tolerancePermille = GetTolerancePermille(localItem, signalItemAddRequest);
            if (tolerancePermille != null)
            {
                // Relative check, measured in per mille of the expected weighing.
                return WeighingHelpers.IsWeighingAcceptable(expectedWeighing, weighing, tolerancePermille.Value);
            }
            
            // No relative tolerance was found, so the global value is checked as a fixed
            // difference.
            return WeighingHelpers.IsWeighingForFixedToleranceAcceptable(expectedWeighing, weighing, globalTolerance);
        }

        private static int? GetTolerancePermille(SecurityScaleItem localItem, SignalItemAddRequest signalItemAddRequest)
        {
            // A positive article tolerance wins over every other source. Zero or a negative value
            // counts as unset.
            if (signalItemAddRequest.Article.WeightTolerancePermille > 0)
            {
                return signalItemAddRequest.Article.WeightTolerancePermille;
            }
            // Applies only to barcode input that carries a positive weight; any other input skips
            // to the item tolerance.
            if (signalItemAddRequest.PluInputMode == CashRegister.Entities.PluInputMode.Bar &&
                signalItemAddRequest.Weight > 0)
            {
                var behaviors = SecurityScaleConfiguration.Instance.Behaviors;
                var tolerancePercent = behaviors.CheckItem.BarcodeScannedWeighedItemsTolerance;
                if (tolerancePercent > 0)
                {
                    // The configured value is multiplied by 10 to give per mille, so 5 becomes 50.
                    return tolerancePercent * 10;
                }
            }
            if (localItem.Tolerance != null)
            {
                // The item tolerance is scaled by 10 in the same way as the configured value, so 3
                // becomes 30.
                return localItem.Tolerance.Value * 10;
            }

            return null;
        }
    }
}
