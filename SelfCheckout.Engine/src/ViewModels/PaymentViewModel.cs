/*
 * Drives the payment screen of a self-checkout. It shows the current receipt's payments, lets the
 * customer pick the fiscal document type (standard receipt, standard receipt with NIP, simplified
 * invoice or full invoice), and collects a NIP through a numeric input dialog when the chosen type
 * needs one. When a payment option is chosen, the receipt is first converted on the cash register
 * service to the selected type. Only if that succeeds is the outcome passed on, through
 * TaskCompletionSource as a Pay option plus the option's index in Items, or by adding the payment
 * directly. Receipt changes pushed by the cash register service replace the local Receipt, and its
 * setter refreshes every dependent binding.
 */
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.External.CashRegister.Receipt.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.CashRegister.Events;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Conductor whose child items are payment options. The screen's result is read from
    /// TaskCompletionSource rather than returned from a method.
    /// </summary>
    public class PaymentViewModel : ConductorWithCustomBarcodeHandlingViewModel.Collection.AllActive, ISelectionInputHostScreen
    {
        private readonly SelectionConfiguration configuration;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly ICustomerAuditoryInformation customerAuditoryInformation;
        private readonly IPaymentService paymentService;
        private readonly IPaymentContentViewModelFactory paymentContentViewModelFactory;
        private readonly ITaskExecutor taskExecutor;
        private readonly IModalDialogService dialogService;
        private Receipt receipt;
        /// <summary>
        /// Filled in OnInitialize with one view model per payment from the cash register service,
        /// each built by the factory with this screen as its host.
        /// </summary>
        private List<PaymentContentViewModel> paymentOptions = new List<PaymentContentViewModel>();
        private readonly MainViewModel mainViewModel;

        /// <summary>
        /// Completed with (Pay, index of the chosen option in Items) or (Back, -1). TrySetResult is
        /// used everywhere, so only the first completion counts and later attempts are ignored.
        /// </summary>
        public TaskCompletionSource<Tuple<BasicOption, int>> TaskCompletionSource { get; set; }

        public string Message { get; set; }
        public string LocalizationKey { get; set; }

        public Receipt Receipt
        {
            get => receipt;
            set
            {
                // Skipping equal values avoids raising the five notifications below when a receipt
                // change event delivers the same receipt again.
                if (Equals(receipt, value))
                {
                    return;
                }

                receipt = value;
                NotifyOfPropertyChange(()=>CanPay);
                NotifyOfPropertyChange(()=> Receipt);
                NotifyOfPropertyChange(()=>Payments);
                // The name is passed as a string because no Customer property exists on this
                // class; bindings named Customer still get refreshed.
                NotifyOfPropertyChange("Customer");
                NotifyOfPropertyChange(()=>BackButtonEnabled);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no receipt or no payment.
        /// </summary>
        public IEnumerable<ReceiptPayment> Payments
        {
            get
            {
                if (Receipt?.Payments.Payments.Count > 0)
                {
                    // Merges payments that share a display name. For example, two card entries of
                    // 10 and 15 with the same DisplayName become one line of 25. The payment type
                    // is taken from the first entry in the group.
                    return
                        Receipt.Payments.Payments.GroupBy(x => x.DisplayName)
                            .Select(y => new ReceiptPayment(y.Sum(z => z.Value), y.First().PaymentType, y.Key))
                            .ToList();
                }

                return null;
            }
        }

        /// <summary>
        /// The four Selected...AsFiscalReceiptType flags act as one radio group over
        /// SelectedReceiptType. Setting a flag true selects its type. Setting it false falls back
        /// to StandardReceipt only if that flag's type is the current one, so clearing an
        /// unselected flag changes nothing.
        /// </summary>
        public bool SelectedFullInvoiceAsFiscalReceiptType
        {
            get
            {
                return SelectedReceiptType == FiscalReceiptType.FullInvoice;
            }

            set
            {
                if (value)
                {
                    SelectedReceiptType = FiscalReceiptType.FullInvoice;
                }
                else if (SelectedReceiptType == FiscalReceiptType.FullInvoice)
                {
                    SelectedReceiptType = FiscalReceiptType.StandardReceipt;
                }

                logger.Info($"SelectedFullInvoiceAsFiscalReceiptType set to {value}");

                // SelectedReceiptType's setter already notifies, so this second call only repeats
                // the same notifications.
                NotifyReceiptType();
            }
        }
        
        public bool SelectedSimplifiedInvoiceAsFiscalReceiptType
        {
            get
            {
                return SelectedReceiptType == FiscalReceiptType.SimplifiedInvoice;
            }

            set
            {
                if (value)
                {
                    SelectedReceiptType = FiscalReceiptType.SimplifiedInvoice;
                }
                else if (SelectedReceiptType == FiscalReceiptType.SimplifiedInvoice)
                {
                    SelectedReceiptType = FiscalReceiptType.StandardReceipt;
                }

                logger.Info($"SelectedSimplifiedInvoiceAsFiscalReceiptType set to {value}");

                NotifyReceiptType();
            }
        }
        
        public bool SelectedStandardReceiptWithNipAsFiscalReceiptType
        {
            get
            {
                return SelectedReceiptType == FiscalReceiptType.StandardWithNip;
            }

            set
            {
                if (value)
                {
                    SelectedReceiptType = FiscalReceiptType.StandardWithNip;
                }
                else if (SelectedReceiptType == FiscalReceiptType.StandardWithNip)
                {
                    SelectedReceiptType = FiscalReceiptType.StandardReceipt;
                }

                logger.Info($"SelectedStandardReceiptWithNipAsFiscalReceiptType set to {value}");

                NotifyReceiptType();
            }
        }

        public bool SelectedStandardReceiptAsFiscalReceiptType
        {
            get
            {
                return SelectedReceiptType == FiscalReceiptType.StandardReceipt;
            }

            set
            {
                if (value)
                {
                    SelectedReceiptType = FiscalReceiptType.StandardReceipt;
                }
                else if (SelectedReceiptType == FiscalReceiptType.StandardReceipt)
                {
                    // When the flag is cleared while StandardReceipt is selected, the type stays
                    // StandardReceipt; there is no other type to fall back to.
                    SelectedReceiptType = FiscalReceiptType.StandardReceipt;
                }

                logger.Info($"SelectedStandardReceiptAsFiscalReceiptType set to {value}");

                NotifyReceiptType();
            }
        }

        /// <summary>
        /// Each write raises change notifications for every flag and for SelectedNip, because they
        /// are all derived from this value.
        /// </summary>
        public FiscalReceiptType SelectedReceiptType
        {
            get => selectedReceiptType;
            set
            {
                selectedReceiptType = value;
                NotifyReceiptType();
            }
        }

        private readonly ILog logger = LogManager.GetLogger(typeof(PaymentViewModel));
        private FiscalReceiptType selectedReceiptType;
        private IDisposable receiptObserver;
        private string selectedNip;

        /// <summary>
        /// Reads and writes go straight to the cash register service's receipt, not the local
        /// Receipt field. For a standard receipt the getter returns an empty string even if a
        /// fiscal number is stored, and otherwise it may return null.
        /// </summary>
        public string SelectedNip {
            get {
                if (SelectedReceiptType == FiscalReceiptType.StandardReceipt)
                {
                    return string.Empty;
                }

                return cashRegisterService.Receipt?.Customer?.FiscalNumber;
            }
            // Does nothing when the service has no receipt. If the receipt has no customer yet,
            // one is created that carries only the fiscal number. No change notification is raised
            // here.
            set {
                if (cashRegisterService.Receipt != null)
                {
                    if (cashRegisterService.Receipt.Customer != null)
                    {
                        cashRegisterService.Receipt.Customer.FiscalNumber = value;
                    }
                    else
                    {
                        cashRegisterService.Receipt.SetCustomer(new CustomerDto { FiscalNumber = value });
                    } 
                }
            }
        }

        public bool IsReceiptPartiallyPaid
        {
            get
            {
                return Receipt != null && Receipt.IsPartiallyPaid;
            }
        }

        /// <summary>
        /// Going back is blocked as soon as the receipt has a payment or a payment counted as a
        /// discount. With no receipt, both null-propagated comparisons evaluate to false, so the
        /// method returns true.
        /// </summary>
        public bool BackButtonEnabled
        {
            get
            {
                if (Receipt?.Payments.Payments.Count > 0)
                {
                    return false;
                }

                return !(Receipt?.Payments.PaymentsAsDiscount.Count > 0);
            }
        }

        /// <summary>
        /// Paying stays possible while the total in native currency exceeds what has been paid. For
        /// example, a total of 50 with 30 paid gives true, and 50 with 50 paid gives false.
        /// </summary>
        public bool CanPay
        {
            get
            {
                return Receipt != null && Receipt.NativePaymentTotalValue > Receipt.Payments.NativePaymentPaidValue;
            }
        }

        public PaymentViewModel(
            SelectionConfiguration configuration,
            LorleRelRegisterService cashRegisterService,
            ICustomerAuditoryInformation customerAuditoryInformation,
            IPaymentService paymentService,
            IPaymentContentViewModelFactory paymentContentViewModelFactory, 
            IEventService eventService, 
            ITaskExecutor taskExecutor,
            IModalDialogService dialogService,
            MainViewModel mainViewModel) 
            : base(eventService)
        {
            this.configuration = configuration;
            this.cashRegisterService = cashRegisterService;
            this.customerAuditoryInformation = customerAuditoryInformation;
            this.paymentService = paymentService;
            this.paymentContentViewModelFactory = paymentContentViewModelFactory;
            this.taskExecutor = taskExecutor;
            this.dialogService = dialogService;
            this.mainViewModel = mainViewModel;
            // Read from the service once here; after that it is updated by the subscription in
            // OnInitialize and by TransformReceipt.
            Receipt = cashRegisterService.Receipt;

            // Applying the four flags in this order leaves SelectedReceiptType at whichever type
            // the receipt reports as true. False flags change nothing, because their type is not
            // the current one. With a full invoice, the first call selects FullInvoice and the
            // remaining three leave it in place.
            this.SelectedFullInvoiceAsFiscalReceiptType = Receipt.IsFullInvoice;
            this.SelectedSimplifiedInvoiceAsFiscalReceiptType = Receipt.IsSimplifiedInvoice;
            this.SelectedStandardReceiptWithNipAsFiscalReceiptType = Receipt.IsStandardReceiptWithNip;
            this.SelectedStandardReceiptAsFiscalReceiptType = Receipt.IsStandardReceipt;

            TaskCompletionSource = new TaskCompletionSource<Tuple<BasicOption, int>>();

            // Cancelling the configuration's token tries to leave the screen as Back. Close
            // ignores this while payments exist.
            configuration.CancellationToken.Register(Close);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // SelectPayments passes the service's payments through unchanged, so each available
            // payment gets one option.
            this.paymentOptions = this.SelectPayments(cashRegisterService.AvailablePayments)
                .Select(p => paymentContentViewModelFactory.Create(p, this)).ToList();

            VoiceMessageHelper.PlayAndStopOnDeactivate(customerAuditoryInformation, this, AuditoryInformationType.PaymentMessage);
            // Keeps Receipt in step with the service's receipt changes. The subscription is
            // disposed only when the screen is closed.
            receiptObserver = cashRegisterService.Subscribe((CashRegisterReceiptChange r) => Receipt = r.NewReceipt);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // A deactivation without closing keeps the subscription, so a screen that is later
            // reactivated still has an up-to-date receipt.
            if (close)
            {
                receiptObserver?.Dispose();
            }
        }

        public override void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            // Only barcode entries are handled, by forwarding them to the configured barcode
            // handler; every other event is dropped.
            if (eventToHandle is BarcodeEnteredEvent)
            {
                configuration.BarcodeHandler.Handle(eventToHandle, setBusyAction, setIdleAction);
            }
        }

        private void NotifyReceiptType()
        {
            NotifyOfPropertyChange(() => SelectedFullInvoiceAsFiscalReceiptType);
            NotifyOfPropertyChange(() => SelectedSimplifiedInvoiceAsFiscalReceiptType);
            NotifyOfPropertyChange(() => SelectedStandardReceiptWithNipAsFiscalReceiptType);
            NotifyOfPropertyChange(() => SelectedStandardReceiptAsFiscalReceiptType);
            NotifyOfPropertyChange(() => SelectedReceiptType);

            // SelectedNip is included because its getter returns an empty string for
            // StandardReceipt, so it changes whenever the type does.
            NotifyOfPropertyChange(nameof(SelectedNip));
        }

        /// <summary>
        /// Runs on the task executor counted by the main view model. The receipt is converted to
        /// the selected type before the screen is completed, so the caller never receives a Pay
        /// result for a receipt of the wrong type.
        /// </summary>
        public void OnItemSelected(ISelectionContentViewModel selection)
        {
            taskExecutor.ExecuteAsync(async () =>
            {
                try
                {
                    // Starts as a success, so when no conversion is needed the selection goes
                    // straight through.
                    var transformResult = new Response() {Success = true, ErrorType = ErrorType.None, ErrorMessage = string.Empty};
                    if (IsReceiptTransformationNeeded)
                    {
                        transformResult = await this.TransformReceipt(SelectedNip);
                        logger.InfoFormat($"Transformed receipt to {SelectedReceiptType} : {transformResult.Success}");
                    }

                    if (transformResult.Success)
                    {
                        // The cast throws if the selection is not a PaymentContentViewModel, and
                        // that exception lands in the catch below. If the option is not in Items,
                        // the index is -1.
                        TaskCompletionSource.TrySetResult(new Tuple<BasicOption, int>(BasicOption.Pay, base.Items.ToList().FindIndex(p => p == (PaymentContentViewModel)selection)));
                        TryClose();
                    }
                    else
                    {
                        logger.Error($"Cannot transform receipt to {SelectedReceiptType}: {transformResult.ErrorMessage}");
                        // A ReceiptTransformationCancelled failure is the default result of
                        // InternalTransformReceipt when nothing was done, such as when no NIP was
                        // entered. It ends silently, without a message.
                        if (transformResult.ErrorType != ErrorType.ReceiptTransformationCancelled)
                        {
                            // Shows the error to the customer on the UI thread and then prompts
                            // for a NIP again, giving the customer another chance to enter a valid
                            // one.
                            Execute.BeginOnUIThread(async () =>
                            {
                                string infoMessage = this.CannotTransformInvoiceMessage(transformResult);
                                await dialogService.ShowInformation(MessageText.ResourceAndLiteral(infoMessage, transformResult.ErrorMessage), Recipient.Customer);
                                await ProvideNip();
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Error($"{e}");
                    // Any failure during conversion or selection is reported to the attendant
                    // rather than the customer.
                    await dialogService.ShowInformation(MessageText.Resource("label.paymentError"), Recipient.Attendant, new ShowMessageOptions { AdditionalMessage = "label.paymentError" });
                }
            }, mainViewModel.TaskCount);
        }

        /// <summary>
        /// Has no effect once payments exist, so a partly paid receipt cannot be abandoned through
        /// Back or cancellation.
        /// </summary>
        public void Close()
        {
            if (!BackButtonEnabled)
            {
                return;
            }
            TaskCompletionSource.TrySetResult(new Tuple<BasicOption, int>(BasicOption.Back, -1));
            TryClose();
        }

        /// <summary>
        /// The type name is matched case-insensitively against FiscalReceiptType. An unknown name
        /// is ignored and the current selection is kept.
        /// </summary>
        public void SelectBillType(string type)
        {
            FiscalReceiptType receiptType;
            if (Enum.TryParse(type, true, out receiptType))
            {
                this.SelectedReceiptType = receiptType;
                NotifyOfPropertyChange(() => this.SelectedReceiptType);

                logger.Info($"Selected bill type: {receiptType}");
            }
        }

        /// <summary>
        /// Asks for a NIP and converts the receipt with it. If the customer presses Back, nothing
        /// changes. A standard receipt cannot carry a NIP, so it is first switched to a simplified
        /// invoice.
        /// </summary>
        public async Task ProvideNip()
        {
            var nipResult = await dialogService.ShowInputDialog<Tuple<BasicOption?, string>>(CommonNavigationTargets.NumericInput, new NumericInputConfiguration.Builder()
                .WithMessage("label.insertTIN").Build());
            if (nipResult.Item1 == BasicOption.Back)
            {
                return;
            }

            var providedNip = nipResult.Item2;

            if (SelectedReceiptType == FiscalReceiptType.StandardReceipt)
            {
                this.SelectBillType("SimplifiedInvoice");
            }

            await taskExecutor.ExecuteAsync(async () =>
            {
                // The wait screen stays open for the whole conversion and is closed by the using
                // block, even when an error is thrown.
                using (var info = dialogService.OpenStatusScreen(MessageText.Resource("label.pleaseWait"), CallAttendantButtonVisibility.Hidden, false))
                {
                    // Entering the NIP already in use skips the conversion.
                    if (SelectedNip != providedNip)
                    {
                        var transformResult = await this.TransformReceipt(providedNip);
                        logger.InfoFormat($"Transformed receipt to {SelectedReceiptType} : {transformResult.Success}");
                        if (transformResult.Success)
                        {
                            // The NIP is stored on the receipt's customer only after the register
                            // has accepted the conversion.
                            SelectedNip = providedNip;
                        }
                        else
                        {
                            logger.Error($"Provided NIP {providedNip} cause error: {transformResult.ErrorMessage}");
                            if (transformResult.ErrorType != ErrorType.ReceiptTransformationCancelled)
                            {
                                Execute.BeginOnUIThread(async () =>
                                {
                                    await dialogService.ShowInformation(MessageText.Generated(() => this.CannotTransformInvoiceMessage(transformResult)), Recipient.Customer);
                                });
                            }
                            // If the conversion failed and no NIP is on record, the earlier switch
                            // from StandardReceipt is undone. With no NIP, the receipt can only be
                            // a standard one.
                            if (string.IsNullOrWhiteSpace(SelectedNip))
                            {
                                this.SelectBillType("StandardReceipt");
                            }
                        }
                    }
                }
            }, mainViewModel.TaskCount);
        }

        /// <summary>
        /// After the conversion, the local Receipt is refreshed from the service, so the setter
        /// raises notifications for payments, CanPay and the back button.
        /// </summary>
        private async Task<Response> TransformReceipt(string providedNip = null)
        {
            var response = await InternalTransformReceipt(providedNip);

            Receipt = cashRegisterService.Receipt;

            return response;
        }

        /// <summary>
        /// Picks a conversion from the selected type, the receipt's current type and the NIP. The
        /// first branch that applies sends one request and returns its response.
        /// </summary>
        private async Task<Response> InternalTransformReceipt(string providedNip = null)
        {
            // This default failure tells callers that nothing was converted. Its
            // ReceiptTransformationCancelled type keeps them from showing an error.
            Response response = new Response {Success = false, ErrorType = ErrorType.ReceiptTransformationCancelled, ErrorMessage = string.Empty};

            // Every type except the standard receipt needs a NIP. Without one, ProvideNip asks for
            // it and runs its own conversion. A blank entry there comes back through this method
            // and prompts again, until a NIP is given or Back is pressed.
            if (string.IsNullOrWhiteSpace(providedNip) && !SelectedStandardReceiptAsFiscalReceiptType)
            {
                await ProvideNip();
            }

            // When a NIP is given, a request is sent if the receipt is not yet of the selected
            // type or if the NIP differs from the stored one. The same type with the same NIP
            // sends nothing.
            if (!string.IsNullOrWhiteSpace(providedNip))
            {
                if (SelectedFullInvoiceAsFiscalReceiptType)
                {
                    if (!Receipt.IsFullInvoice || SelectedNip != providedNip)
                    {
                        response = cashRegisterService.TransformToFullInvoice(new TransformToFullInvoiceRequest
                        {
                            Nip = providedNip
                        });
                        return response;
                    }
                }
                else if (SelectedSimplifiedInvoiceAsFiscalReceiptType)
                {
                    if (!Receipt.IsSimplifiedInvoice || SelectedNip != providedNip)
                    {
                        response = cashRegisterService.TransformToSimplifiedInvoice(new TransformToSimplifiedInvoiceRequest
                        {
                            Nip = providedNip
                        });
                        return response;
                    }
                }
                else if (SelectedStandardReceiptWithNipAsFiscalReceiptType)
                {
                    if (!Receipt.IsStandardReceiptWithNip || SelectedNip != providedNip)
                    {
                        response = cashRegisterService.TransformToStandardReceiptWithNip(new TransformToStandardReceiptWithNipRequest
                        {
                            Nip = providedNip
                        });
                        return response;
                    }
                }
            }

            // This is the only conversion that needs no NIP. When the receipt is already standard,
            // or a NIP-based type is selected but no request was sent, the cancelled default is
            // returned.
            if (SelectedStandardReceiptAsFiscalReceiptType && !Receipt.IsStandardReceipt)
            {
                response = cashRegisterService.TransformToStandardReceipt(new TransformToStandardReceiptRequest());
            }

            return response;
        }

        /// <summary>
        /// Builds the customer-facing message by inserting the localized name of the selected type
        /// into the localized cannotTransformReceipt format. The register's error type and message
        /// are only logged, as for example "[SomeType] detail".
        /// </summary>
        private string CannotTransformInvoiceMessage(Response result)
        {
            string errorMessage = $"[{result.ErrorType}] {result.ErrorMessage}".Trim();
            logger.Warn($"Cannot transform receipt: {errorMessage}");
            string automatMessage = TranslationSource.Instance["label.cannotTransformReceipt"];
            string billTypeName = TranslationSource.Instance[$"FiscalReceiptType.{SelectedReceiptType}"];
            if (!string.IsNullOrWhiteSpace(billTypeName))
            {
                // Lowercases only the first letter so that the name reads naturally in the middle
                // of the sentence, for example "Full invoice" becomes "full invoice". The check
                // above protects Substring from an empty name.
                billTypeName = billTypeName.Substring(0, 1).ToLower() + billTypeName.Substring(1);
            }
            return string.Format(automatMessage, billTypeName);
        }

        private IEnumerable<Payment> SelectPayments(IEnumerable<Payment> payments)
        {
            return payments;
        }

        /// <summary>
        /// True when any selected flag disagrees with the receipt's current type. The NIP is not
        /// checked, so a changed NIP on a receipt of the right type does not count here.
        /// </summary>
        private bool IsReceiptTransformationNeeded
        {
            get
            {
                return (SelectedFullInvoiceAsFiscalReceiptType && !Receipt.IsFullInvoice) || (SelectedSimplifiedInvoiceAsFiscalReceiptType && !Receipt.IsSimplifiedInvoice) || (SelectedStandardReceiptWithNipAsFiscalReceiptType && !Receipt.IsStandardReceiptWithNip) || (SelectedStandardReceiptAsFiscalReceiptType && !Receipt.IsStandardReceipt);
            }
        }

        /// <summary>
        /// Unlike OnItemSelected, this completes TaskCompletionSource with the option's index right
        /// away, before any conversion. After that, it adds the payment itself through the payment
        /// service, as long as no other task is running.
        /// </summary>
        public void PayWithOld(PaymentContentViewModel vm)
        {
            TaskCompletionSource.TrySetResult(new Tuple<BasicOption, int>(BasicOption.Pay, base.Items.ToList().FindIndex(p => p == vm)));

            // While another executor task is still in progress, this call stops after setting the
            // result, without converting the receipt or adding the payment.
            if (mainViewModel.TaskCount.IsExecuting)
            {
                return;
            }

            taskExecutor.ExecuteAsync(async () =>
            {
                try
                {
                    var transformResult = new Response() { Success = true, ErrorType = ErrorType.None, ErrorMessage = string.Empty };
                    if (IsReceiptTransformationNeeded)
                    {
                        transformResult = await this.TransformReceipt(SelectedNip);
                        logger.InfoFormat($"Transformed receipt to {SelectedReceiptType} : {transformResult.Success}");
                    }

                    if (transformResult.Success)
                    {
                        // The payment is added only after a successful conversion or when none was
                        // needed. CanPay is then refreshed so the UI reflects the amount still
                        // owed.
                        await paymentService.AddPayment(vm.Payment);
                        NotifyOfPropertyChange(nameof(CanPay));
                    }
                    else
                    {
                        logger.Error($"Cannot transform receipt to {SelectedReceiptType}: {transformResult.ErrorMessage}");
                        if (transformResult.ErrorType != ErrorType.ReceiptTransformationCancelled)
                        {
                            Execute.BeginOnUIThread(async () =>
                            {
                                string infoMessage = this.CannotTransformInvoiceMessage(transformResult);
                                await dialogService.ShowInformation(MessageText.ResourceAndLiteral(infoMessage, transformResult.ErrorMessage), Recipient.Customer);
                                await ProvideNip();
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Error($"{e}");
                    // As in OnItemSelected, unexpected errors go to the attendant with the same
                    // payment-error label.
                    await dialogService.ShowInformation(MessageText.Resource("label.paymentError"), Recipient.Attendant, new ShowMessageOptions { AdditionalMessage = "label.paymentError" });
                }
            }, mainViewModel.TaskCount);
        }
    }
}
