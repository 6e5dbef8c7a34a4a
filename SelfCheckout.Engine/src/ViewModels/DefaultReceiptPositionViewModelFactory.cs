/*
 * Builds the receipt screen's rows: one DefaultReceiptPositionViewModel per position, with the
 * discounts the cash register's promotion report gives that position.
 */
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.CashRegisterServices;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class DefaultReceiptPositionViewModelFactory : IReceiptPositionViewModelFactory
    {
        public IEnumerable<ReceiptPositionViewModel> BuildPositionViewModels(Receipt receipt)
        {
            var view = PromotionRealizationView.CreateWithPromotionNames(receipt.Payments.PaymentsAsDiscount, receipt.PromotionRealizationReport);
            return receipt.Positions.Select(position => new DefaultReceiptPositionViewModel(position,
                view.GetImmediatePromotions(position.Id).ToList())).ToList();
        }
    }
}
