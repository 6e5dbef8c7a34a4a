/*
 * The customer's receipt screen: the receipt's positions, the customer command buttons and the
 * way to payment.
 */
using System;
using Caliburn.Micro;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Registered under this name, so NavigateTo with CommonNavigationTargets.Receipt reaches this
    /// screen.
    /// </summary>
    [NavigationTarget(CommonNavigationTargets.Receipt)]
    public class ReceiptViewModel : ReceiptPositionsViewModel
    {
        private readonly IPaymentService paymentService;

        public ReceiptViewModel(IObservable<Receipt> receiptService, ILoyaltyCardHelper loyaltyCardHelper, IReceiptPositionViewModelFactory receiptPositionViewModelFactory,
            CustomerScaleMonitorViewModel customerScaleMonitorViewModel, ReceiptButtonsViewModel receiptButtons, IPaymentService paymentService)
            : base(receiptService, loyaltyCardHelper, receiptPositionViewModelFactory, customerScaleMonitorViewModel)
        {
            this.paymentService = paymentService;
            ReceiptButtons = receiptButtons;
        }

        /// <summary>
        /// Exposes this same instance through its ReceiptPositionsViewModel base, so bindings can
        /// reach the positions through this property.
        /// </summary>
        public ReceiptPositionsViewModel PositionsViewModel => this;

        public ReceiptButtonsViewModel ReceiptButtons { get; }

        /// <summary>
        /// By Caliburn.Micro convention, CanPay guards the Pay action: paying needs an open receipt
        /// and no payment already being handled by the payment service.
        /// </summary>
        public bool CanPay => Receipt != null && !paymentService.HandlingPayment;

        public void Pay()
        {
            paymentService.Pay();
        }
    }
}
