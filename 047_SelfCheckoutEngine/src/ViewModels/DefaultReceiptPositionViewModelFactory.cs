/*
 * Builds the receipt screen's rows: one DefaultReceiptPositionViewModel per position, with the
 * discounts the cash register's promotion report gives that position.
 */
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class DefaultReceiptPositionViewModelFactory : IReceiptPositionViewModelFactory
    {
        public IEnumerable<ReceiptPositionViewModel> BuildPositionViewModels(Receipt receipt)
        {
            var realizations = receipt.PromotionRealizationReport?.Realizations ?? new List<PromotionRealization>();
            return receipt.Positions.Select(position => new DefaultReceiptPositionViewModel(position,
                realizations.SelectMany(r => r.Profits.SelectMany(p => p.ArticleDiscounts)
                        .Where(d => d.ArticleId == position.Id)
                        .Select(d => new Promotion(r.PromotionName, d.Value.ToDBStorageType())))
                    .ToList())).ToList();
        }
    }
}
