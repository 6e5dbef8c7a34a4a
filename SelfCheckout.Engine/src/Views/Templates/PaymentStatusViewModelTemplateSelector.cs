/*
 * Picks the DataTemplate for a payment status view model by the tender type of its payment
 * request. Cash and gift card payments get their own layouts, and every other tender type gets the
 * default one.
 */
using System.Windows;
using System.Windows.Controls;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Views.Templates
{
    public class PaymentStatusViewModelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CashTemplate { get; set; }
        public DataTemplate GiftCardTemplate { get; set; }
        public DataTemplate DefaultTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if(item is PaymentStatusViewModel paymentStatusViewModel)
            {
                var dataTemplate = DefaultTemplate;
                var tenderType = paymentStatusViewModel.PaymentRequest.TenderType;
                // Matching ignores case, so "GiftCard" or "GIFTCARD" both select GiftCardTemplate.
                // If no gift card template is set, DefaultTemplate is used instead.
                if (tenderType != null && tenderType.ToLowerInvariant() == "giftcard")
                {
                    dataTemplate = GiftCardTemplate ?? DefaultTemplate;
                }

                if (tenderType != null && tenderType.ToLowerInvariant() == "cash")
                {
                    dataTemplate = CashTemplate ?? DefaultTemplate;
                }

                // If no template is set at all, WPF's base selection runs instead.
                return dataTemplate ?? base.SelectTemplate(item, container);
            }

            return base.SelectTemplate(item, container);
        }
    }
}
