/*
 * Decides whether adding or removing receipt positions must be checked on the security scale. Only
 * positions of the normal (Default) type qualify, and only for articles whose product type is
 * weight, food, jewellery, flowers or liquid. A removal also skips articles flagged as
 * non-weighed, and it needs just one qualifying position among those removed.
 */
using SelfCheckout.CashRegister.Entities;
using System.Collections.Generic;
using System.Linq;

namespace SelfCheckout.SecurityScale.Helpers
{
    internal class QualifiersHelper
    {
        public static bool IsSecurityScaleCheckRequiredOnRemove(IReadOnlyList<ReceiptPosition> positions)
        {
            // An empty list gives false. The non-weighed flag is tested only here on remove, not
            // on add.
            return positions.Any(rpd => !rpd.Article.IsNonWeighedArticle && IsSecurityScaleCheckRequired(rpd.Type, rpd.Article));
        }

        public static bool IsSecurityScaleCheckRequiredOnAdd(ReceiptPositionType receiptPositionType, Article article)
        {
            return IsSecurityScaleCheckRequired(receiptPositionType, article);
        }

        private static bool IsSecurityScaleCheckRequired(ReceiptPositionType receiptPositionType, Article article)
        {
            // Do not check on refund, decrease, adjust etc
            if (receiptPositionType != ReceiptPositionType.Default)
            {
                return false;
            }

            // All thhese tests are for positive quantities. The quantity is negative on refund for instance...
            return article.ProductTypeCode == ProductTypeCode.Weight
                || article.ProductTypeCode == ProductTypeCode.Food
                || article.ProductTypeCode == ProductTypeCode.Jewellery
                || article.ProductTypeCode == ProductTypeCode.Flowers
                || article.ProductTypeCode == ProductTypeCode.Liquid;
        }
    }
}
