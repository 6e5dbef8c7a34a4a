/*
 * Abstract conductor that shows the current receipt and its positions. On initialization it
 * subscribes to the receipt observable; each pushed receipt replaces Receipt and gets a freshly
 * built Positions collection from the position view-model factory. The customer scale monitor is
 * activated as a child on every activation, and the receipt subscription is disposed only when the
 * conductor closes. Configuration is read once in the constructor and sets the scan invitation,
 * loyalty reminder and discount-detail flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Core.Configuration;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels.AbstractClasses
{
    public abstract class ReceiptPositionsViewModel : Conductor<IScreen>.Collection.AllActive
    {
        private ObservableCollection<ReceiptPositionViewModel> positions;
        private readonly IObservable<Receipt> receiptService;
        private readonly ILoyaltyCardHelper loyaltyCardHelper;
        private readonly IReceiptPositionViewModelFactory receiptPositionViewModelFactory;
        private Receipt receipt;
        private ShowScanItemInvitation invitation;
        private IDisposable receiptObserver;

        protected ReceiptPositionsViewModel(IObservable<Receipt> receiptService, ILoyaltyCardHelper loyaltyCardHelper, IReceiptPositionViewModelFactory receiptPositionViewModelFactory, CustomerScaleMonitorViewModel customerScaleMonitorViewModel)
        {
            this.receiptService = receiptService;
            this.loyaltyCardHelper = loyaltyCardHelper;
            this.receiptPositionViewModelFactory = receiptPositionViewModelFactory;
            CustomerScaleMonitorViewModel = customerScaleMonitorViewModel;
            ReadConfig();
        }

        public Receipt Receipt
        {
            get
            {
                return receipt;
            }
            set
            {
                // Setting the same receipt again raises no notifications; a new receipt also
                // notifies Positions and LoyaltyCard so that bindings re-read them.
                if (Equals(receipt, value))
                {
                    return;
                }
                receipt = value;
                NotifyOfPropertyChange(() => Receipt);
                NotifyOfPropertyChange(() => Positions);
                NotifyOfPropertyChange(() => LoyaltyCard);
            }
        }

        public string LoyaltyCard
        {
            get
            {
                Receipt ccReceipt = Receipt;
                // Full PLU of the first UseLoyaltyCard or LoyaltyPoints position; null when there
                // is no receipt or no such position.
                return ccReceipt?.Positions.FirstOrDefault(x => x.Type == ReceiptPositionType.UseLoyaltyCard || x.Type == ReceiptPositionType.LoyaltyPoints)?.FullPlu;
            }
        }

        public ObservableCollection<ReceiptPositionViewModel> Positions
        {
            get
            {
                return positions;
            }
            set
            {
                positions = value;
                NotifyOfPropertyChange(() => Positions);
                // LastPosition is computed from Positions, so it needs its own notification.
                NotifyOfPropertyChange(() => LastPosition);
            }
        }

        public ReceiptPositionViewModel LastPosition
        {
            // Null for a missing or empty collection, else the final entry.
            get { return Positions != null && Positions.Count > 0 ? Positions.Last() : null; }
        }

        public ShowScanItemInvitation Invitation
        {
            get
            {
                return invitation;
            }
            set
            {
                invitation = value;
                NotifyOfPropertyChange(() => Invitation);
            }
        }

        public bool RemindLoyaltyCard { get; set; }

        public bool DisplayDiscountDetails { get; private set; }

        public CustomerScaleMonitorViewModel CustomerScaleMonitorViewModel { get; }

        public void BannerClicked()
        {
            loyaltyCardHelper.ScanLoyalty();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Subscribing in OnInitialize instead of OnActivate keeps a single subscription that
            // stays alive across deactivations.
            receiptObserver = receiptService.Subscribe(r =>
            {
                Receipt = r;
                // A null receipt yields an empty collection rather than null; every update swaps
                // in a new collection instead of editing the old one.
                Positions = r != null ? new ObservableCollection<ReceiptPositionViewModel>(CreateReceiptPositionsViewModel(r)) : new ObservableCollection<ReceiptPositionViewModel>();
            });
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The scale monitor is re-activated as a child each time this conductor activates.
            ActivateItem(CustomerScaleMonitorViewModel);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // A deactivation that is not a close keeps the subscription, so receipt updates still
            // reach this view model while it is hidden.
            if (!close)
            {
                return;
            }

            receiptObserver?.Dispose();
        }

        #region private methods

        private void ReadConfig()
        {
            ShowScanItemInvitation invitation;
            // A missing key, or a value Enum.TryParse rejects, falls back to Never.
            if (Config.Root.HasNode("ShowScanItemInvitation") && Enum.TryParse(Config.Root["ShowScanItemInvitation"].GetString(), out invitation))
            {
                Invitation = invitation;
            }
            else
            {
                Invitation = ShowScanItemInvitation.Never;
            }

            // Defaults are set first so a missing or non-boolean entry leaves the flag false;
            // bool.TryParse accepts "true" or "false" in any letter case.
            RemindLoyaltyCard = false;
            bool remindLoyaltyCard;
            if (Config.Root.HasNode("RemindLoyaltyCard") && bool.TryParse(Config.Root["RemindLoyaltyCard"].GetString(), out remindLoyaltyCard))
            {
                RemindLoyaltyCard = remindLoyaltyCard;
            }

            DisplayDiscountDetails = false;
            bool displayDiscountDetails;
            if (Config.Root.HasNode("ShowDiscountDetailsOnCustomerReceipt") && bool.TryParse(Config.Root["ShowDiscountDetailsOnCustomerReceipt"].GetString(), out displayDiscountDetails))
            {
                DisplayDiscountDetails = displayDiscountDetails;
            }
        }

        private IEnumerable<ReceiptPositionViewModel> CreateReceiptPositionsViewModel(Receipt inReceipt)
        {
            return receiptPositionViewModelFactory.BuildPositionViewModels(inReceipt);
        }
        #endregion
    }
}
