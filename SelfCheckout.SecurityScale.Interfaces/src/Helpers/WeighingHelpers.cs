/*
 * Integer weight comparisons within a tolerance that is either a permille of the first value or a
 * fixed deviation.
 */
using System;

namespace SelfCheckout.SecurityScale.Interfaces.Helpers
{
    public static class WeighingHelpers
    {
        private const int WeighingsEqualityTolerancePermille = 30;

        public static bool IsWeighingAcceptable(int lhs, int rhs, int weighingTolerancePermille)
        {
            // The tolerance scales from lhs only and truncates: lhs 250 at 30 permille gives 7,
            // accepting 243 to 257.
            var delta = (lhs * weighingTolerancePermille) / 1000;
            return Math.Abs(lhs - rhs) <= delta;
        }

        public static bool IsWeighingForFixedToleranceAcceptable(this int lhs, int rhs, int acceptableDeviationInGrams)
        {
            return Math.Abs(lhs - rhs) <= acceptableDeviationInGrams;
        }

        /// <summary>3% of lhs</summary>
        public static bool AreWeighingsEqual(this int lhs, int rhs)
        {
            // Below 34 the truncated delta is 0, so only exact matches count as equal.
            var delta = (lhs * WeighingsEqualityTolerancePermille) / 1000;
            return Math.Abs(lhs - rhs) <= delta;
        }
    }
}
