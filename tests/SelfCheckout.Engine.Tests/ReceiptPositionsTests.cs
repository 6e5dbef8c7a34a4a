/*
 * Builds a receipt holding two positions of the same article and one promotion whose discount
 * names only one of them. It then checks that the view model factory attaches the discount only to
 * that position's row, with the promotion's name, and with the value 0.50 shown as 50.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Entities.PrintoutProperties;
using SelfCheckout.Engine.ViewModels;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    public class ReceiptPositionsTests
    {
        [Fact]
        public void EachRowGetsItsArticlesPromotions()
        {
            var article = new Article(7, "Milk", ProductTypeCode.Normal, "pcs", false, "light", 0, 0, 0, false, false, 0, false, 259, "", false, false, null);
            // Ids 1 and 2 give two rows that differ only by id, so the discount can only be placed
            // by matching the 2 that ArticleDiscount carries.
            var positions = new[] { 1, 2 }.Select(id => new ReceiptPosition(id, "590", "590", ReceiptPositionType.Fiscal, article, 1000, 259, 259, 0, 0, false, null));
            var profit = new PromotionRealizationProfit(Location.Article, new PrintoutProperties("-50c"),
                new List<ArticleDiscount> { new ArticleDiscount(2, (Decimal2)0.50m, null) }, Decimal2.Zero, Decimal2.Zero, default(ScoDiscountDisplayLocation));
            var receipt = new Receipt(DateTime.Now, positions, 12, 50, 468, ReceiptPaymentsFactory.Empty, DateTime.Now, 3, null, true, false, false, true, false, null,
                new PromotionRealizationReport(new List<PromotionRealization> { new PromotionRealization("Milk -50c", new List<string>(), new List<PromotionRealizationProfit> { profit }) }));

            var rows = new DefaultReceiptPositionViewModelFactory().BuildPositionViewModels(receipt).Cast<DefaultReceiptPositionViewModel>().ToList();

            // The test relies on rows following the positions' order, so rows[0] is position 1,
            // which the promotion does not name.
            Assert.Empty(rows[0].PositionDiscounts);
            Promotion discount = rows[1].PositionDiscounts.Single();
            Assert.Equal("Milk -50c", discount.Name);
            Assert.Equal(50, discount.Value);
        }
    }
}
