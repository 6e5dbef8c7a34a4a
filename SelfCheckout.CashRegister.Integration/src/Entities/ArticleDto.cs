/*
 * Describes an article on a receipt position: identity, name, product type and unit, sale
 * restrictions such as minimum ages and verification flags, security weight data, and prices.
 */
using SelfCheckout.CashRegister.Entities;
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ArticleDto
    {
        public int ArticleId { get; set; }
        public string ArticleName { get; set; }
        public ProductTypeCode ProductTypeCode { get; set; }
        public string SellMeasureUnitName { get; set; }
        public bool HighRisk { get; set; }
        public string SecurityWeightClass { get; set; }
        public int WeightTolerancePermille { get; set; }
        public int MinimumCustomerAge { get; set; }
        public int MinimumEmployeeAge { get; set; }
        public bool VisualVerify { get; set; }
        public bool NotForScoSale { get; set; }
        public int SecurityWeight { get; set; }
        public bool ScoQuantityRequired { get; set; }
        /// <summary>
        /// SellPrice and RegularPrice are nullable, so a missing price stays null and is not read
        /// as zero.
        /// </summary>
        public long? SellPrice { get; set; }
        public string GroupIndex { get; set; }
        public bool MultiPrice { get; set; }
        public bool IsDocument { get; set; }
        public long? RegularPrice { get; set; }
    }
}
