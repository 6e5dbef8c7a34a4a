/*
 * Takes the printout properties and the article-discount location straight from each profit. The
 * report's own printout settings therefore decide how PromotionRealizationView groups discounts
 * and whether article discounts print per article or on the receipt.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;

namespace SelfCheckout.Engine.CashRegisterServices
{
    /// <summary>
    /// The new strategy designed primarily for Kiosk applications.
    /// </summary>
    internal class PrintoutPropertiesAwarePromotionRealizationViewProviderStrategy : IPromotionRealizationViewProviderStrategy
    {
        public PrintoutProperties GetPrintoutProperties(PromotionRealization realization, PromotionRealizationProfit profit)
        {
            return profit.PrintoutProperties;
        }

        public Location ProvidePrintoutLocationForArticleDiscount(PromotionRealizationProfit profit)
        {
            return profit.PrintoutLocation;
        }
    }
}
