/*
 * Describes how promotions were realized on a receipt as a tree of immutable records: a report
 * holds realizations, each realization holds profits, and each profit holds per-article discounts
 * plus two receipt-level amounts. Every constructor stores its arguments without copying or
 * checking, so the lists stay shared with whoever built them. Amounts are Decimal2 and article
 * quantities Decimal3.
 */
using System.Collections.Generic;
using Core.Types;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;

namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// Root of the tree; Receipt requires one, so a receipt without promotions still needs a
    /// report, possibly with an empty list.
    /// </summary>
    public class PromotionRealizationReport
    {
        [NotNull]
        public List<PromotionRealization> Realizations { get; }

        public PromotionRealizationReport([NotNull] List<PromotionRealization> realizations)
        {
            Realizations = realizations;
        }
    }

    public class PromotionRealization
    {
        public string PromotionName { get; }

        [NotNull]
        public List<string> PromotionTags { get; }

        [NotNull]
        public List<PromotionRealizationProfit> Profits { get; }

        public PromotionRealization(string promotionName, [NotNull] List<string> promotionTags, [NotNull] List<PromotionRealizationProfit> profits)
        {
            PromotionName = promotionName;
            PromotionTags = promotionTags;
            Profits = profits;
        }
    }

    /// <summary>
    /// One benefit of a promotion, with where it is printed (PrintoutLocation and
    /// PrintoutProperties) and where it is displayed (DisplayLocation).
    /// </summary>
    public class PromotionRealizationProfit
    {
        public Location PrintoutLocation { get; }

        /// <summary>
        /// The type is written in full with global:: because this property has the same name as its
        /// own type and namespace, so a bare PrintoutProperties here would resolve to the property
        /// or namespace instead of the class.
        /// </summary>
        [NotNull]
        public global::SelfCheckout.CashRegister.Entities.PrintoutProperties.PrintoutProperties PrintoutProperties { get; }

        [NotNull]
        public List<ArticleDiscount> ArticleDiscounts { get; }

        /// <summary>
        /// Nothing here forces one kind of benefit: a profit may carry article discounts, a receipt
        /// discount, an additional discount or any mix of them.
        /// </summary>
        public Decimal2 ReceiptDiscount { get; }

        public Decimal2 AdditionalDiscount { get; }

        public ScoDiscountDisplayLocation DisplayLocation { get; }

        public PromotionRealizationProfit(Location printoutLocation, [NotNull] global::SelfCheckout.CashRegister.Entities.PrintoutProperties.PrintoutProperties printoutProperties,
            [NotNull] List<ArticleDiscount> articleDiscounts, Decimal2 receiptDiscount, Decimal2 additionalDiscount,
            ScoDiscountDisplayLocation displayLocation)
        {
            PrintoutLocation = printoutLocation;
            PrintoutProperties = printoutProperties;
            ArticleDiscounts = articleDiscounts;
            ReceiptDiscount = receiptDiscount;
            AdditionalDiscount = additionalDiscount;
            DisplayLocation = displayLocation;
        }
    }

    public class ArticleDiscount
    {
        public int ArticleId { get; }

        public Decimal2 Value { get; }

        /// <summary>
        /// Nullable, so a discount can be given without stating how many units it covers.
        /// </summary>
        public Decimal3? Quantity { get; }

        public ArticleDiscount(int articleId, Decimal2 value, Decimal3? quantity)
        {
            ArticleId = articleId;
            Value = value;
            Quantity = quantity;
        }
    }
}
