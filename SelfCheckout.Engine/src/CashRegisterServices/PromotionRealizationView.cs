/*
 * Turns a promotion realization report into printable promotion lists: receipt-level discounts,
 * additional (non-immediate) discounts and per-article immediate discounts. The private
 * constructor walks every profit once. Through a strategy chosen by one of the two factory
 * methods, it decides the printout properties and whether an article discount prints on the
 * receipt or per article. PerPrintoutTagPromotionsHolder merges amounts by printout tag, and the
 * per-article amounts are flattened into PerArticleValuesHolderInternal at the end of
 * construction. The public getters only read this state and build Promotion objects lazily each
 * time they are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;

namespace SelfCheckout.Engine.CashRegisterServices
{
    /// <summary>
    /// Return backend promotions in union with the backend version of printout properties.
    /// Achieve this purpose and return the results in specialized manner i.e. for promotion name is only used.
    /// </summary>
    public class PromotionRealizationView
    {
        /// <summary>
        /// Promotion-name strategy: properties are built from the realization's promotion name
        /// alone, and every article discount goes to the per-article and immediate lists, never to
        /// the receipt.
        /// </summary>
        public static PromotionRealizationView CreateWithPromotionNames(
            [NotNull] IEnumerable<ReceiptPaymentAsDiscount> paymentsAsDiscount,
            [NotNull] PromotionRealizationReport report)
        {
            return new PromotionRealizationView(new PromotionNameAwarePromotionRealizationViewProviderStrategy(), paymentsAsDiscount, report);
        }

        /// <summary>
        /// Printout-properties strategy: properties and location come from each profit, so an
        /// article discount whose profit says Receipt is summed into the receipt discounts instead.
        /// </summary>
        public static PromotionRealizationView CreateWithPrintoutProperties(
            [NotNull] IEnumerable<ReceiptPaymentAsDiscount> paymentsAsDiscount,
            [NotNull] PromotionRealizationReport report)
        {
            return new PromotionRealizationView(new PrintoutPropertiesAwarePromotionRealizationViewProviderStrategy(), paymentsAsDiscount, report);
        }

        public IEnumerable<Promotion> GetImmediatePromotions(int articleId)
        {
            // An article id with no recorded discounts yields an empty list.
            return perArticleImmediateDiscountsInternal.GetDetails(articleId);
        }

        /// <summary>
        /// Returns all the promotions that have already been extracted from article values.
        /// Promotions like discounts (last receipt) and index price discounts will not be shown here.
        /// </summary>
        public IEnumerable<Promotion> GetAllImmediatePromotions()
        {
            // Lazily maps each merged per-tag entry to a Promotion in PrintoutOrder, then tag
            // order. An entry whose Promotion constructor throws becomes null and is dropped by
            // the filter, so one bad entry does not fail the whole listing.
            return
                perPromotionImmediateDiscounts.GetSortedDetails()
                    .Select(
                        a =>
                        {
                            Promotion b = null;
                            try
                            {
                                b = new Promotion(a.Item1.PrintoutTag, a.Item2.ToDBStorageType());
                            }
                            catch (Exception) { }
                            return b;
                        }
                    )
                    .Where(rpl => rpl != null);
        }

        /// <summary>
        /// Returns all the promotions that have been applied in the realization process.
        /// Includes payment extracted promotional values - Last receipt
        /// </summary>
        public IEnumerable<Promotion> GetPromotions()
        {
            // Receipt-level entries come first, sorted as in the holder, and failing conversions
            // are skipped in the same way as in GetAllImmediatePromotions.
            var fromRealization = receiptDiscounts.GetSortedDetails()
                    .Select(
                        a =>
                        {
                            Promotion b = null;
                            try
                            {
                                b = new Promotion(a.Item1.PrintoutTag, a.Item2.ToDBStorageType());
                            }
                            catch (Exception) { }
                            return b;
                        }
                    )
                    .Where(rpl => rpl != null);

            // Payment-derived discounts keep their input order and raw Value, with no storage
            // conversion and no try/catch. An exception from this Promotion constructor therefore
            // reaches the caller when the result is enumerated.
            var paymentsNormalized = paymentsAsDiscount.Select(pad => new Promotion(pad.DiscountName, pad.Value));

            return fromRealization.Concat(paymentsNormalized);
        }

        /// <summary>
        /// Returns affected promotions that are not immediate (ex. for index price extraction)
        /// </summary>
        public IEnumerable<Promotion> GetNonImmediatePromotions()
        {
            return additionalDiscounts.GetSortedDetails()
                    .Select(
                        a =>
                        {
                            Promotion b = null;
                            try
                            {
                                // PrintoutTag is used as a composite format string with the amount
                                // as argument 0, so a tag such as "Index {0}" prints the amount. A
                                // tag with a malformed placeholder makes string.Format throw and
                                // the entry is skipped, and entries with an empty resulting name
                                // are filtered out.
                                b = new Promotion(string.Format(a.Item1.PrintoutTag, a.Item2), a.Item2.ToDBStorageType());
                            }
                            catch (Exception) { }
                            return b;
                        }
                    )
                    .Where(rpl => rpl != null && !string.IsNullOrEmpty(rpl.Name));
        }

        /// <summary>
        /// Receipt-level totals: profits with a positive ReceiptDiscount and, under the
        /// printout-properties strategy, article discounts located on the receipt.
        /// </summary>
        private readonly PerPrintoutTagPromotionsHolder receiptDiscounts = new PerPrintoutTagPromotionsHolder();
        /// <summary>
        /// Totals of positive AdditionalDiscount values, read only by GetNonImmediatePromotions.
        /// </summary>
        private readonly PerPrintoutTagPromotionsHolder additionalDiscounts = new PerPrintoutTagPromotionsHolder();
        private readonly IEnumerable<ReceiptPaymentAsDiscount> paymentsAsDiscount;
        /// <summary>
        /// Per-article Promotion lists, built once at the end of the constructor and read by
        /// GetImmediatePromotions.
        /// </summary>
        private readonly PerArticleValuesHolderInternal perArticleImmediateDiscountsInternal;
        private readonly PerPrintoutTagPromotionsHolder perPromotionImmediateDiscounts;

        private PromotionRealizationView([NotNull] IPromotionRealizationViewProviderStrategy viewProviderStrategy, 
            [NotNull] IEnumerable<ReceiptPaymentAsDiscount> paymentsAsDiscount, 
            [NotNull] PromotionRealizationReport report)
        {
            this.paymentsAsDiscount = paymentsAsDiscount;
            var perArticleDiscounts = new PerArticleValuesHolder();
            perPromotionImmediateDiscounts = new PerPrintoutTagPromotionsHolder();

            foreach (var realization in report.Realizations)
            {
                foreach (var profit in realization.Profits)
                {
                    // The branches are exclusive and checked in this order. A profit with a
                    // positive AdditionalDiscount is recorded only there, even if its
                    // ReceiptDiscount is also positive, and its ArticleDiscounts are ignored.
                    // Article discounts are read only when both amounts are zero or less.
                    if (profit.AdditionalDiscount > Decimal2.Zero)
                    {
                        additionalDiscounts.Add(viewProviderStrategy.GetPrintoutProperties(realization, profit), profit.AdditionalDiscount);    
                    }
                    else if (profit.ReceiptDiscount > Decimal2.Zero)
                    {
                        receiptDiscounts.Add(viewProviderStrategy.GetPrintoutProperties(realization, profit), profit.ReceiptDiscount);
                    }
                    else
                    {
                        foreach (var articleDiscount in profit.ArticleDiscounts)
                        {
                            var location = viewProviderStrategy.ProvidePrintoutLocationForArticleDiscount(profit);
                            if (location == Location.Receipt)
                            {
                                receiptDiscounts.Add(viewProviderStrategy.GetPrintoutProperties(realization, profit), articleDiscount.Value);
                            }
                            else
                            {
                                perArticleDiscounts.AddValue(articleDiscount.ArticleId, viewProviderStrategy.GetPrintoutProperties(realization, profit), articleDiscount.Value);
                                // Each article discount is recorded twice: once under its article
                                // for GetImmediatePromotions, and once in the tag-merged totals
                                // for GetAllImmediatePromotions.
                                perPromotionImmediateDiscounts.Add(viewProviderStrategy.GetPrintoutProperties(realization, profit), articleDiscount.Value);
                            }
                        }
                    }
                }
            }

            this.perArticleImmediateDiscountsInternal = new PerArticleValuesHolderInternal();
            // For each article, its tag-merged entries are ordered by PrintoutOrder and converted
            // to Promotion in storage form. ToList forces this to run now. Unlike the getters, a
            // failing Promotion constructor here is not caught and aborts construction.
            perArticleDiscounts.GetDetails()
                    .SelectMany(
                        article => article.Item3
                                        .OrderBy(p => p.Item1.PrintoutOrder)
                                        .Select(p => new { ArticleId = article.Item1, Promotion = new Promotion(p.Item1.PrintoutTag, p.Item2.ToDBStorageType()) })
                    )
                    .ToList()
                    .ForEach(paid => this.perArticleImmediateDiscountsInternal.AddValue(paid.ArticleId, paid.Promotion));
        }

        /// <summary>
        /// Scratch holder used only during construction, keeping one tag-merging holder per article
        /// id.
        /// </summary>
        private class PerArticleValuesHolder
        {
            private readonly Dictionary<int, PerPrintoutTagPromotionsHolder> perArticleDiscounts = new Dictionary<int, PerPrintoutTagPromotionsHolder>();

            public void AddValue(int articleDescription, [NotNull] PrintoutProperties printoutProperties, Decimal2 value)
            {
                PerPrintoutTagPromotionsHolder perPrintoutDiscounts;
                if (!perArticleDiscounts.TryGetValue(articleDescription, out perPrintoutDiscounts))
                {
                    perPrintoutDiscounts = new PerPrintoutTagPromotionsHolder();
                    perArticleDiscounts[articleDescription] = perPrintoutDiscounts;
                }

                perPrintoutDiscounts.Add(printoutProperties, value);
            }

            [NotNull]
            public IEnumerable<Tuple<int, Decimal2, IEnumerable<Tuple<PrintoutProperties, Decimal2>>>> GetDetails()
            {
                // Each tuple holds the article id, that article's summed total and its sorted
                // per-tag entries; the articles themselves are not sorted here.
                return perArticleDiscounts.Select(detail =>
                        Tuple.Create(
                            detail.Key,
                            detail.Value.TotalValue,
                            detail.Value.GetSortedDetails()
                        )
                    );
            }
        }

        /// <summary>
        /// Merges discount amounts by PrintoutTag and keeps a running total of everything added.
        /// </summary>
        private class PerPrintoutTagPromotionsHolder
        {
            private readonly Dictionary<string, Tuple<PrintoutProperties, Decimal2>> discounts = new Dictionary<string, Tuple<PrintoutProperties, Decimal2>>();

            public Decimal2 TotalValue { get; private set; }

            public void Add([NotNull] PrintoutProperties printoutProperties, Decimal2 value)
            {
                TotalValue += value;

                Tuple<PrintoutProperties, Decimal2> recordedProperties;
                // On a repeated tag, the amounts are summed and the properties with the lower
                // PrintoutOrder are kept, with ties keeping the earlier one. Example: tag T added
                // as (order 3, 2.00) and then (order 1, 1.50) leaves (order 1 properties, 3.50),
                // and TotalValue is 3.50.
                discounts[printoutProperties.PrintoutTag] = discounts.TryGetValue(printoutProperties.PrintoutTag, out recordedProperties)
                    ? Tuple.Create(printoutProperties.PrintoutOrder < recordedProperties.Item1.PrintoutOrder ? printoutProperties : recordedProperties.Item1, value + recordedProperties.Item2)
                    : Tuple.Create(printoutProperties, value);
            }

            [NotNull]
            public IEnumerable<Tuple<PrintoutProperties, Decimal2>> GetSortedDetails()
            {
                // Tags are unique keys, so the tie-break on tag gives a fixed order regardless of
                // insertion order.
                return discounts
                    .OrderBy(detail=>detail.Value.Item1.PrintoutOrder).ThenBy(detail => detail.Value.Item1.PrintoutTag)
                    .Select(detail => detail.Value);
            }
        }

        /// <summary>
        /// Yea. It could have been just an simple enumeration.
        /// </summary>
        public class PerArticleValuesHolderInternal
        {
            private readonly Dictionary<int, List<Promotion>> perArticleDiscounts = new Dictionary<int, List<Promotion>>();
            
            public void AddValue(int articleId, [NotNull] Promotion promotion)
            {
                List<Promotion> list;
                if (!perArticleDiscounts.TryGetValue(articleId, out list))
                {
                    list = new List<Promotion>();
                    perArticleDiscounts[articleId] = list;
                }
                list.Add(promotion);
            }

            /// <summary>
            /// A miss inserts and returns a new empty list, so later calls for the same id return
            /// that same list.
            /// </summary>
            public IEnumerable<Promotion> GetDetails(int articleId)
            {
                List<Promotion> list;
                if (!perArticleDiscounts.TryGetValue(articleId, out list))
                {
                    list = new List<Promotion>();
                    perArticleDiscounts[articleId] = list;
                }
                return list;
            }
        }
    }
}
