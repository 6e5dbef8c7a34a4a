/*
 * Decides whether two receipt positions hold the same data by comparing their scalar fields and
 * delegating the nested article to ArticleDtoEqualityComparer. The hash mixes a subset of those
 * fields, so positions judged equal still hash alike.
 */
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Integration.Entities.Comparators
{
    internal class ReceiptPositionDtoEqualityComparer : IEqualityComparer<ReceiptPositionDto>
    {
        public bool Equals(ReceiptPositionDto x, ReceiptPositionDto y)
        {
            return x != null && y != null &&
                   Equals(x.Plu, y.Plu) &&
                   Equals(x.FullPlu, y.FullPlu) &&
                   Equals(x.Type, y.Type) &&
                   (x.Article == null ? y.Article == null : new ArticleDtoEqualityComparer().Equals(x.Article, y.Article)) &&
                   Equals(x.Quantity, y.Quantity) &&
                   Equals(x.UnitPrice, y.UnitPrice) &&
                   Equals(x.DiscountValue, y.DiscountValue) &&
                   Equals(x.ManualDiscountValue, y.ManualDiscountValue) &&
                   Equals(x.PositionValue, y.PositionValue) &&
                   Equals(x.IsWeightedOrValuePosition, y.IsWeightedOrValuePosition);
        }

        public int GetHashCode(ReceiptPositionDto obj)
        {
            unchecked
            {
                var hashCode = obj.Type.GetHashCode();
                // Each step multiplies by 397 and XORs in the next field, and unchecked lets the
                // product wrap instead of throwing. For example, if Type hashes to 1 and Quantity
                // to 2, this gives 1 * 397 ^ 2 = 399.
                hashCode = (hashCode * 397) ^ obj.Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.UnitPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.PositionValue.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.DiscountValue.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.IsWeightedOrValuePosition.GetHashCode();
                // Null references are skipped rather than hashed, consistent with Equals, where a
                // null field equals only another null.
                if (obj.Plu != null)
                    hashCode = (hashCode * 397) ^ obj.Plu.GetHashCode();
                if (obj.FullPlu != null)
                    hashCode = (hashCode * 397) ^ obj.FullPlu.GetHashCode();
                if (obj.Article != null)
                    hashCode = (hashCode * 397) ^ new ArticleDtoEqualityComparer().GetHashCode(obj.Article);

                return hashCode;
            }
        }
    }
}
