/*
 * Creates a non-null PaymentContentViewModel for a payment within a selection host screen; both
 * arguments are required.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AbstractClasses;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface IPaymentContentViewModelFactory
    {
        [NotNull]
        PaymentContentViewModel Create([NotNull] Payment payment, [NotNull] ISelectionInputHostScreen host);
    }
}
