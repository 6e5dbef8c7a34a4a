using SelfCheckout.CashRegister.Entities;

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

        public PrintoutProperties.Location ProvidePrintoutLocationForArticleDiscount(PromotionRealizationProfit profit)
        {
            return profit.PrintoutLocation;
        }
    }
}
