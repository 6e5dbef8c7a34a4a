/*
 * Supplies the payment selection screen by invoking an injected factory on every request.
 * ProvideScreen returns whatever instance that factory gives, typed as a Caliburn.Micro screen so
 * callers need not know the concrete view model.
 */
using System;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Tools;


namespace SelfCheckout.Engine.Payments
{
    public class PaymentScreenProvider : IPaymentScreenProvider
    {
        private readonly Func<SelectionViewModel<PaymentSelectionProvider>> selectionViewModelFunc;

        public PaymentScreenProvider(Func<SelectionViewModel<PaymentSelectionProvider>> selectionViewModelFunc)
        {
            this.selectionViewModelFunc = selectionViewModelFunc;
        }

        public Caliburn.Micro.Screen ProvideScreen()
        {
            return selectionViewModelFunc.Invoke();
        }
    }
}
