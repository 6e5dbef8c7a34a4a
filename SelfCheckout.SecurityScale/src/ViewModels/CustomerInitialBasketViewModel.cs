/*
 * Screen that asks the customer to place an initial basket on the bag scale, showing fixed
 * localization resource ids for the message and both buttons. Confirm and Cancel run the caller's
 * callback and then close the screen. The screen also closes itself when the processing behavior
 * reports that processing has ended while the screen is active.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.ViewModels.Tools;
using System;

namespace SelfCheckout.SecurityScale.ViewModels
{
    [NavigationTarget(SecurityScaleNavigationTargets.CustomerInitialBasket)]
    internal class CustomerInitialBasketViewModel : Screen
    {
        /// <summary>
        /// Delegate factory whose parameters match the constructor one for one, so callers supply
        /// the two callbacks and the behavior to watch.
        /// </summary>
        public delegate CustomerInitialBasketViewModel Factory(Action onConfirm, Action onCancel, CustomerInitialBasketProcessingBehavior customerInitialBasketProcessingBehavior);

        public class ExecutionContext
        {
            public string MessageLocalizationResourceId { get; set; }
            public string ConfirmationLocalizationResourceId { get; set; }
            public string CancellationLocalizationResourceId { get; set; }
        }

        private readonly IDisposable cancellationObserver;
        private readonly Action onConfirm;
        private readonly Action onCancel;

        public ExecutionContext DisplayContext { get; private set; }

        public CustomerInitialBasketViewModel(Action onConfirm, Action onCancel, CustomerInitialBasketProcessingBehavior customerInitialBasketProcessingBehavior)
        {
            this.onConfirm = onConfirm;
            this.onCancel = onCancel;
            DisplayContext = CreateExecutionContextForRequestOwnBagPlacement();
            // The subscription lives until the screen is closed. A notification that arrives while
            // the screen is inactive is ignored rather than closing it.
            cancellationObserver = customerInitialBasketProcessingBehavior.Subscribe(b =>
            {
                if (IsActive && !b.IsProcessing)
                {
                    TryClose();
                }
            });
        }

        public void Confirm()
        {
            onConfirm();
            TryClose();
        }

        public void Cancel()
        {
            onCancel();
            TryClose();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // Plain deactivation keeps the subscription, so a reactivated screen can still close
            // itself; only a real close releases it.
            if (close)
            {
                cancellationObserver.Dispose();
            }
        }

        private ExecutionContext CreateExecutionContextForRequestOwnBagPlacement()
        {
            return new ExecutionContext
            {
                MessageLocalizationResourceId = "SecurityScale.CustomerInitialBasket.RequestInitialBasketPlacement.Label.PutInitialBasketOnBagScaleMessage",
                ConfirmationLocalizationResourceId = "SecurityScale.CustomerInitialBasket.RequestInitialBasketPlacement.Button.Confirm",
                CancellationLocalizationResourceId = "SecurityScale.CustomerInitialBasket.RequestInitialBasketPlacement.Button.Cancel"
            };
        }
    }
}
