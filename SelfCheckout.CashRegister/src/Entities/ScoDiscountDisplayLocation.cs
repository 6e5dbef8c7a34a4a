/*
 * Discount display placements: None is 0, and the others are numbered 1 to 5.
 */
using Core.Types;

namespace SelfCheckout.CashRegister.Entities
{
    [PublicAPI]
    public enum ScoDiscountDisplayLocation
    {
        None = 0,
        ArticlePositionValue,
        ArticlePositionValueWithPromoName,
        SummaryPromoInfoBelowLastRelevantArticle,
        DisplayAndPrintoutAfterProducts,
        DisplayAndPrintoutAfterPayments
    }
}
