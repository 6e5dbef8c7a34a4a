/*
 * Maps a Receipt to the ReceiptPositionViewModel items that display its positions.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AbstractClasses;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface IReceiptPositionViewModelFactory
    {
        IEnumerable<ReceiptPositionViewModel> BuildPositionViewModels(Receipt receipt);
    }
}
