/*
 * Pays the receipt. Pay runs the actions before payment (age and visual verification, paid bags, ...);
 * when they all confirm it opens the payment on the cash register (begin entering payment), moves
 * the state machine to payment and shows the payment screen with the registered tenders until the
 * receipt is paid or the customer goes back. Going back ends the payment on the cash register (end entering
 * payment) and cancels it on the state machine: the customer scans on and pays later. A tender is added by
 * its payment's strategy (by tender type, tender selector or barcode); while it runs HandlingPayment is set.
 * When the tenders cover the total the cash register closes the receipt: the receipt is finalized and the
 * transaction closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.Services
{
    public class PaymentService : IPaymentService
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IScoStateService scoStateService;
        private readonly IEventAggregator eventAggregator;
        private readonly Lazy<BeforeEnterPaymentViewHelper> beforeEnterPaymentViewHelper;
        private readonly Lazy<IPaymentScreenProvider> paymentScreenProvider;
        private readonly Lazy<INavigationService> navigationService;
        private readonly ILog logger = LogManager.GetLogger(typeof(PaymentService));

        public PaymentService(LorleRelRegisterService cashRegisterService, IScoStateService scoStateService, IEventAggregator eventAggregator,
            Lazy<BeforeEnterPaymentViewHelper> beforeEnterPaymentViewHelper, Lazy<IPaymentScreenProvider> paymentScreenProvider, Lazy<INavigationService> navigationService)
        {
            this.cashRegisterService = cashRegisterService;
            this.scoStateService = scoStateService;
            this.eventAggregator = eventAggregator;
            this.beforeEnterPaymentViewHelper = beforeEnterPaymentViewHelper;
            this.paymentScreenProvider = paymentScreenProvider;
            this.navigationService = navigationService;
        }

        public bool HandlingPayment { get; private set; }

        public Task<AddTenderResult> AddPayment(Payment payment)
        {
            return payment.AddStrategy.AddPayment(this, payment.HideMessages);
        }

        public Task<AddTenderResult> AddPaymentByTenderType(string tenderType, bool hidePaymentMessages = false)
        {
            return AddTender(new PaymentRequest { TenderType = tenderType });
        }

        public Task<AddTenderResult> AddPaymentByTenderSelector(string tenderSelector, bool hidePaymentMessages = false)
        {
            return AddTender(new PaymentRequest { TenderSelector = tenderSelector });
        }

        public Task<AddTenderResult> AddPaymentByBarcode(string barcode, bool hidePaymentMessages = false)
        {
            return AddTender(new PaymentRequest { Barcode = barcode });
        }

        public async Task Pay()
        {
            if (await beforeEnterPaymentViewHelper.Value.ExecuteAsync() != EnterPaymentResult.EnterConfirmed)
            {
                return;
            }

            var result = await Task.Run(() => cashRegisterService.BeginEnteringPayment(new BeginEnteringPaymentRequest()));
            if (result == null || !result.Success)
            {
                return;
            }
            scoStateService.RequestTransition(ScoStateTransitionTriggerType.PaymentRequested);

            while (cashRegisterService.Receipt != null)
            {
                List<Payment> payments = cashRegisterService.AvailablePayments.ToList();
                var screen = (ISelectionInputHostScreen)paymentScreenProvider.Value.ProvideScreen();
                navigationService.Value.NavigateTo(screen);
                Tuple<BasicOption, int> selection = await screen.TaskCompletionSource.Task;
                if (selection.Item2 < 0)
                {
                    var ended = await Task.Run(() => cashRegisterService.EndEnteringPayment(new EndEnteringPaymentRequest()));
                    if (ended != null && ended.Success)
                    {
                        scoStateService.RequestTransition(ScoStateTransitionTriggerType.PaymentCancelled);
                    }
                    return;
                }
                await AddPayment(payments[selection.Item2]);
            }
        }

        private async Task<AddTenderResult> AddTender(PaymentRequest request)
        {
            HandlingPayment = true;
            try
            {
                var receipt = cashRegisterService.Receipt;
                AddTenderResult result = await Task.Run(() => cashRegisterService.AddTender(request));
                logger.Info($"Tender {request.TenderType ?? request.TenderSelector ?? request.Barcode}: {result?.Success} {result?.ErrorType}");
                if (result != null && result.Success && cashRegisterService.Receipt == null)
                {
                    SelfCheckoutEventsHandler.HandleEvent(new CloseTransactionEvent(receipt?.NativePaymentTotalValue ?? 0, receipt?.Positions.Count ?? 0));
                    eventAggregator.PublishOnBackgroundThread(new AfterReceiptFinalization(AfterReceiptFinalization.ReceiptFinalization.Closed));
                    scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionClosed);
                }
                return result;
            }
            finally
            {
                HandlingPayment = false;
            }
        }
    }
}
