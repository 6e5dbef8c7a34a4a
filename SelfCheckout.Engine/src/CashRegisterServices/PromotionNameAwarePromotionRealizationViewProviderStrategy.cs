using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;

namespace SelfCheckout.Engine.CashRegisterServices
{
    /// <summary>
    /// Thye legacy strategy designed for in-store applications.
    /// Promotion names are used to group promotions and discount them.
    /// </summary>
    public class PromotionNameAwarePromotionRealizationViewProviderStrategy : IPromotionRealizationViewProviderStrategy
    {
        public PrintoutProperties GetPrintoutProperties(PromotionRealization realization, PromotionRealizationProfit profit)
        {
            return new PrintoutProperties(realization.PromotionName);
        }

        public Location ProvidePrintoutLocationForArticleDiscount(PromotionRealizationProfit profit)
        {
            return Location.Article;
        }
    }
}
