/*
 * Strategy that decides where and how a promotion realization's profit appears on the printout,
 * including where an article discount is placed.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;

namespace SelfCheckout.Engine.CashRegisterServices
{
    internal interface IPromotionRealizationViewProviderStrategy
    {
        PrintoutProperties GetPrintoutProperties(PromotionRealization realization,
            PromotionRealizationProfit profit);

        Location ProvidePrintoutLocationForArticleDiscount(PromotionRealizationProfit profit);
    }
}
