/*
 * Holds a product name, its sale measure unit name and four nullable prices, where null leaves
 * that price without a value.
 */
namespace SelfCheckout.Engine.Services.Responses
{
    public class PriceCheckerResponse
    {
        public string ProductName { get; set; }
        public string SaleMeasureUnitName { get; set; }
        public decimal? RegularPrice { get; set; }
        public decimal? PromotionalPrice { get; set; }
        public decimal? BonusBuyPrice { get; set; }
        public decimal? ReferencePrice { get; set; }
    }
}
