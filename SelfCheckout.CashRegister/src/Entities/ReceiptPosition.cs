/*
 * Represents one receipt line as a value record. The constructor stores its arguments as given and
 * defaults Info to an empty dictionary. Equals compares every field but Info, so Receipt can
 * compare its positions in order. ToString gives a one-line log form.
 */
using System.Collections.Generic;
using Core.Types;

namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// One line of the receipt; Id is its index on the receipt.
    /// </summary>
    public class ReceiptPosition
    {
        public int Id { get; }

        public string Plu { get; }

        public string FullPlu { get; }

        public ReceiptPositionType Type { get; }

        [NotNull]
        public Article Article { get; }

        public long Quantity { get; }

        public long UnitPrice { get; }

        public long PositionValue { get; }

        public long DiscountValue { get; }

        public long ManualDiscountValue { get; }

        public bool IsWeightedOrValuePosition { get; }

        /// <summary>
        /// A mutable dictionary kept by reference when given, unlike Receipt.Info, which is exposed
        /// read-only.
        /// </summary>
        [NotNull]
        public Dictionary<string, object> Info { get; }

        public ReceiptPosition(int id, string plu, string fullPlu, ReceiptPositionType type, [NotNull] Article article, long quantity,
            long unitPrice, long positionValue, long discountValue, long manualDiscountValue, bool isWeightedOrValuePosition,
            [CanBeNull] Dictionary<string, object> info)
        {
            Id = id;
            Plu = plu;
            FullPlu = fullPlu;
            Type = type;
            Article = article;
            Quantity = quantity;
            UnitPrice = unitPrice;
            PositionValue = positionValue;
            DiscountValue = discountValue;
            ManualDiscountValue = manualDiscountValue;
            IsWeightedOrValuePosition = isWeightedOrValuePosition;
            // A null info becomes empty, so readers can look up keys without a null check.
            Info = info ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Info is not compared, and Article.Equals is called directly, so a null Article here
        /// would throw rather than compare.
        /// </summary>
        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPosition;
            if (c == null) return false;

            return Id == c.Id && Plu == c.Plu && FullPlu == c.FullPlu && Type == c.Type && Article.Equals(c.Article)
                   && Quantity == c.Quantity && UnitPrice == c.UnitPrice && PositionValue == c.PositionValue
                   && DiscountValue == c.DiscountValue && ManualDiscountValue == c.ManualDiscountValue
                   && IsWeightedOrValuePosition == c.IsWeightedOrValuePosition;
        }

        public override int GetHashCode()
        {
            // Id, Plu and PositionValue are all compared in Equals, so equal positions hash alike;
            // e.g. Id 1, null Plu and PositionValue 0 give (397 ^ 0) * 397 ^ 0 = 157609.
            return (Id * 397 ^ (Plu?.GetHashCode() ?? 0)) * 397 ^ PositionValue.GetHashCode();
        }

        public override string ToString()
        {
            // Quantity and value are printed as raw longs, with no scaling.
            return $"{Id}: {Plu} {Article.ArticleName} x{Quantity} = {PositionValue}";
        }
    }
}
