/*
 * Compares two ArticleDto instances field by field, so article data matches by value rather than
 * by reference; ReceiptPositionDtoEqualityComparer uses it for nested articles. Hashing is handed
 * to the GetHashCodeOnProperties extension from SelfCheckout.Tools.
 */
using System.Collections.Generic;
using SelfCheckout.Tools;

namespace SelfCheckout.CashRegister.Integration.Entities.Comparators
{
    internal class ArticleDtoEqualityComparer : IEqualityComparer<ArticleDto>
    {
        public bool Equals(ArticleDto x, ArticleDto y)
        {
            // Each field goes through the static object.Equals, which treats two nulls as equal
            // and otherwise calls the value's own Equals; the chain stops at the first mismatch. A
            // null argument on either side, including both, yields false.
            return x != null && y != null && 
                   Equals(x.ArticleId, y.ArticleId) &&
                   Equals(x.ArticleName, y.ArticleName) &&
                   Equals(x.ProductTypeCode, y.ProductTypeCode) &&
                   Equals(x.SellMeasureUnitName, y.SellMeasureUnitName) &&
                   Equals(x.HighRisk, y.HighRisk) &&
                   Equals(x.SecurityWeightClass, y.SecurityWeightClass) &&
                   Equals(x.WeightTolerancePermille, y.WeightTolerancePermille) &&
                   Equals(x.MinimumCustomerAge, y.MinimumCustomerAge) &&
                   Equals(x.MinimumEmployeeAge, y.MinimumEmployeeAge) &&
                   Equals(x.VisualVerify, y.VisualVerify) &&
                   Equals(x.NotForScoSale, y.NotForScoSale) &&
                   Equals(x.SecurityWeight, y.SecurityWeight) &&
                   Equals(x.ScoQuantityRequired, y.ScoQuantityRequired) &&
                   Equals(x.SellPrice, y.SellPrice) &&
                   Equals(x.GroupIndex, y.GroupIndex) &&
                   Equals(x.RegularPrice, y.RegularPrice);
        }
        public int GetHashCode(ArticleDto obj)
        {
            return obj.GetHashCodeOnProperties();
        }
    }
}
