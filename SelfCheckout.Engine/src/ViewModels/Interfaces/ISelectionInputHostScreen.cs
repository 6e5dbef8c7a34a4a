/*
 * Input screen whose result is a BasicOption paired with an int, and which is told when an item is
 * selected.
 */
using System;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface ISelectionInputHostScreen : IInputScreen<Tuple<BasicOption, int>>
    {
        void OnItemSelected(ISelectionContentViewModel selection);
    }
}
