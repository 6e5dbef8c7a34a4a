/*
 * Wraps an IScoService and keeps a local picture of the cash register: its identity, login state,
 * open receipt, processing stage, paper warning and the customer's age and visual-verification
 * flags. Most request methods go through ProcessScoRequest, which raises IsAnyPendingOperation for
 * the length of the call. When the reply is successful, they copy the returned receipt into
 * Receipt, and that setter publishes the change. A polling loop, handed to ThreadManager at
 * construction, reads GetCashRegisterInfo about once a second while no request is pending and
 * pushes changed info into the same setters. Changes reach subscribers through three Rx
 * BehaviorSubjects, so state written from caller threads and from the loop meets in these shared
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Events;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Communication.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.Engine.Services
{
    /// <summary>
    /// Observable three ways: state transitions, receipt replacements, and the service itself,
    /// re-emitted whenever identity, the pending flag, the paper flag or a verification flag
    /// changes.
    /// </summary>
    public class CashRegisterService : LorleRelRegisterService, LorleRelRegisterStateProvider,
        IObservable<CashRegisterStateChange>, IObservable<CashRegisterReceiptChange>, IObservable<LorleRelRegisterService>
    {
        private readonly IScoService scoService;
        private readonly IPaymentProvider paymentProvider;
        private readonly IPaymentAvailabilityVerifier paymentAvailabilityVerifier;
        /// <summary>
        /// True only while a ProcessScoRequest call runs; the polling loop skips its poll and
        /// GetNfcCardData refuses work while it is set.
        /// </summary>
        private readonly ThreadSafeValueAccessor<bool> processingScoRequest = new ThreadSafeValueAccessor<bool>(false);

        /// <summary>
        /// Starts at WaitingForInitialization; the loop moves it to Ready or WaitingForLogin once
        /// info arrives and back here after a guard failure.
        /// </summary>
        private readonly ThreadSafeValueAccessor<CashRegisterState> cashRegisterState =
            new ThreadSafeValueAccessor<CashRegisterState>(CashRegisterState.WaitingForInitialization);

        /// <summary>
        /// Null means no open receipt; the Receipt setter also clears both verification flags when
        /// given null.
        /// </summary>
        private readonly ThreadSafeValueAccessor<Receipt> cashRegisterReceipt =
            new ThreadSafeValueAccessor<Receipt>(null);

        private CashRegisterIdentity cashRegisterIdentity;
        /// <summary>
        /// BehaviorSubject replays its latest value, so a new subscriber at once sees the current
        /// state rather than waiting for the next change.
        /// </summary>
        private readonly BehaviorSubject<CashRegisterStateChange> cashRegisterStateChangeSubject;
        private readonly BehaviorSubject<CashRegisterReceiptChange> cashRegisterReceiptChangeSubject;
        private readonly BehaviorSubject<LorleRelRegisterService> stateSubject;
        private readonly ILog logger = LogManager.GetLogger(typeof(CashRegisterService));

        // ReSharper disable once RedundantDefaultFieldInitializer
        private bool isPaperEnding = false;

        /// <summary>
        /// Null means undecided for the current receipt; both flags drop back to null whenever
        /// Receipt is set to null.
        /// </summary>
        private bool? isAnAdult;
        private bool? isVisuallyVerified;

        /// <summary>
        /// Guards only isPaperEnding; the other fields rely on ThreadSafeValueAccessor or have no
        /// lock.
        /// </summary>
        private readonly object syncRoot = new object();

        public CashRegisterService(
            [NotNull] IScoService scoService,
            [NotNull] IPaymentProvider paymentProvider,
            [NotNull] IPaymentAvailabilityVerifier paymentAvailabilityVerifier)
        {
            this.scoService = scoService;
            this.paymentProvider = paymentProvider;
            this.paymentAvailabilityVerifier = paymentAvailabilityVerifier;
            // The first state record has both new and previous state equal to
            // WaitingForInitialization, so an early subscriber gets a non-transition.
            cashRegisterStateChangeSubject = new BehaviorSubject<CashRegisterStateChange>(
                new CashRegisterStateChange(this, cashRegisterState.Value, CashRegisterState.WaitingForInitialization));
            cashRegisterReceiptChangeSubject = new BehaviorSubject<CashRegisterReceiptChange>(
                new CashRegisterReceiptChange(this, cashRegisterReceipt.Value));
            stateSubject = new BehaviorSubject<LorleRelRegisterService>(this);
            // The subjects are assigned before this call, so if the loop starts polling at once,
            // the setters it calls already have subjects to publish through.
            ThreadManager.Instance.CreateAndStartThread(CashRegisterObserver);
        }

        public bool OperatesAsCustomerSelfCheckoutUnit { get { return true; } }

        public CashRegisterIdentity Identity
        {
            get
            {
                return cashRegisterIdentity;
            }
            private set
            {
                // Publishes only a real change of identity, so re-applying the same register data
                // emits nothing.
                if (!Equals(cashRegisterIdentity, value))
                {
                    cashRegisterIdentity = value;
                    stateSubject.OnNext(this);
                }
            }
        }

        public CashRegisterState State
        {
            get
            {
                return cashRegisterState.Value;
            }
            private set
            {
                // Only real transitions publish. Going from WaitingForLogin to Ready emits (this,
                // Ready, WaitingForLogin), new state first and previous state second.
                if (!Equals(cashRegisterState.Value, value))
                {
                    CashRegisterState previousState = cashRegisterState.Value;
                    cashRegisterState.Value = value;
                    cashRegisterStateChangeSubject.OnNext(new CashRegisterStateChange(this, value, previousState));
                }
            }
        }

        public Receipt Receipt
        {
            get
            {
                return cashRegisterReceipt.Value;
            }
            private set
            {
                // The flags are reset before the comparison, so assigning null clears them even
                // when the receipt was already null; each reset also emits on stateSubject if it
                // changed a value.
                if (value == null)
                {
                    IsAnAdult = null;
                    IsVisuallyVerified = null;
                }

                // An equal receipt is not re-published, so a poll that returns the same receipt
                // produces no receipt event.
                if (!Equals(cashRegisterReceipt.Value, value))
                {
                    cashRegisterReceipt.Value = value;
                    cashRegisterReceiptChangeSubject.OnNext(new CashRegisterReceiptChange(this, value));
                }

                // A non-null receipt with no stage gets SCO. An existing Payment stage is kept, so
                // receipts arriving during payment do not send the stage back to SCO.
                if (cashRegisterReceipt.Value != null && ReceiptProcessingState == null)
                {
                    ReceiptProcessingState = CashRegister.ReceiptProcessingState.SCO;
                }
            }
        }

        public bool IsAnyLoyaltyCardOnReceipt
        {
            get
            {
                // Reads Receipt once, so the null check and the position scan use the same receipt
                // even if the loop replaces it in between.
                Receipt receipt = Receipt;
                return receipt != null && receipt.Positions.Count(x => x.Type == ReceiptPositionType.LoyaltyCard) > 0;
            }
        }

        public IEnumerable<Payment> AvailablePayments
        {
            get
            {
                // The Where is deferred, so each payment's availability is judged against this
                // service's state when the result is enumerated, not when the property is read.
                return paymentProvider.GetPayments()
                    .Where(p => paymentAvailabilityVerifier.IsPaymentAvailable(p, this));
            }
        }

        public bool? IsAnAdult
        {
            get
            {
                return isAnAdult;
            }
            set
            {
                // Logs every assignment, including ones that change nothing.
                logger.Info(string.Format("{0}: {1}", "isAnAdult", value));
                
                // Lifted bool? equality treats null == null as true, so resetting an already-null
                // flag emits nothing.
                if (isAnAdult == value)
                    return;
                
                isAnAdult = value;
                stateSubject.OnNext(this);
            }
        }

        public bool? IsVisuallyVerified
        {
            get
            {
                return isVisuallyVerified;
            }
            set
            {
                logger.Info(string.Format("{0}: {1}", "isVisuallyVerified", value));
                
                if (isVisuallyVerified == value)
                    return;
                
                isVisuallyVerified = value;
                stateSubject.OnNext(this);
            }
        }

        public bool IsPaperEnding
        {
            // Reads and writes share syncRoot; OnNext runs inside the lock, so subscribers are
            // called while it is held.
            get { lock (syncRoot) return isPaperEnding; }
            set
            {
                lock (syncRoot)
                {
                    if (isPaperEnding != value)
                    {
                        isPaperEnding = value;
                        stateSubject.OnNext(this);
                    }
                }
            }
        }

        /// <summary>
        /// Null when no receipt is in progress. SCO while scanning, Payment between
        /// BeginEnteringPayment and EndEnteringPayment. Only VoidTransaction and AddTender set it
        /// back to null.
        /// </summary>
        public ReceiptProcessingState? ReceiptProcessingState { get; private set; }

        public bool IsAnyPendingOperation
        {
            get
            {
                return processingScoRequest.Value;
            }
            private set
            {
                // Emits on each flip, so one wrapped request normally yields two emissions: true
                // at the start and false at the end.
                if (!Equals(processingScoRequest.Value, value))
                {
                    processingScoRequest.Value = value;
                    stateSubject.OnNext(this);
                }
            }
        }

        public LoginResult Login(LoginRequest loginRequest)
        {
            return ProcessScoRequest(service =>
            {
                LoginResult result = service.Login(loginRequest);
                // An InappropriateStateError reply also counts as logged in; a null reply or any
                // other error leaves the register WaitingForLogin.
                State = result != null && (result.Success || result.ErrorType == ErrorType.InappropriateStateError)
                    ? CashRegisterState.Ready : CashRegisterState.WaitingForLogin;
                // Logs the error type only when a non-null reply left the register short of Ready.
                if (State != CashRegisterState.Ready && result != null && State != CashRegisterState.Ready)
                {
                    logger.Error("Error while logging: " + result.ErrorType);
                }
                return result;
            });
        }

        public GetItemResult GetItemDetails(string itemCode)
        {
            return ProcessScoRequest(service =>
            {
                // The empty-code answer is built locally with NullArgument, yet it still runs
                // inside ProcessScoRequest, so the pending flag flips briefly.
                if (string.IsNullOrEmpty(itemCode))
                {
                    return new GetItemResult() {ErrorType = ErrorType.NullArgument};
                }
                return service.GetItemDetails(itemCode);
            });
        }

        public AddItemResult AddItem(AddItemRequest addItemRequest)
        {
            return ProcessScoRequest(service =>
            {
                AddItemResult result = service.AddItem(addItemRequest);
                // Only a successful add replaces Receipt; a failure leaves the local receipt as it
                // was.
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public AddItemResult AddLoyaltyCard(AddLoyaltyCardRequest addLoyaltyCardRequest)
        {
            return ProcessScoRequest(service =>
            {
                AddItemResult result = service.AddLoyaltyCard(addLoyaltyCardRequest);
                // A loyalty card also needs a non-null Entry before its receipt is taken over.
                if (result != null && result.Success && result.Entry != null)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public OpenTransactionResult OpenTransaction(OpenTransactionRequest openRequest)
        {
            return ProcessScoRequest(service =>
            {
                logger.Info("Opening transaction");
                OpenTransactionResult result = service.OpenTransaction(openRequest);
                // On success, CurrentReceipt becomes Receipt, which sets the stage to SCO if none
                // was set; failures are only logged, with status and error when a reply exists.
                if (result != null && result.Success)
                {
                    logger.Info("Opening transaction, Receipt Number: " + result.CurrentReceipt.TransactionNumber);
                    Receipt = result.CurrentReceipt;
                }
                else if (result == null)
                {
                    logger.Info("Opening transaction failed");
                }
                else
                {
                    logger.InfoFormat("Opening transaction failed: status ({0}), error - {1} ({2})", result.Status, result.ErrorType, result.ErrorMessage);
                }
                return result;
            });
        }

        /// <summary>
        /// Called directly, outside ProcessScoRequest, so it neither sets nor checks the pending
        /// flag.
        /// </summary>
        public bool IsCurrentReceiptStarted()
        {
            return scoService.IsCurrentReceiptStarted();
        }

        public VoidTransactionResult VoidTransaction(VoidTransactionRequest voidTransaction)
        {
            return ProcessScoRequest(service =>
            {
                VoidTransactionResult result = service.VoidTransaction(voidTransaction);
                if (result != null && result.Success)
                {
                    // Clearing Receipt also resets both verification flags; the stage is cleared
                    // separately because the Receipt setter never clears it.
                    Receipt = null;
                    ReceiptProcessingState = null;
                }
                return result;
            });
        }

        /// <summary>
        /// Cash deposit and withdrawal pass straight through and leave receipt and state untouched.
        /// </summary>
        public CashDepositResult ExecuteCashDeposit(CashDepositRequest cashDeposit)
        {
            return ProcessScoRequest(service => service.ExecuteCashDeposit(cashDeposit));
        }

        public CashWithdrawalResult ExecuteCashWithdrawal(CashWithdrawalRequest cashWithdrawal)
        {
            return ProcessScoRequest(service => service.ExecuteCashWithdrawal(cashWithdrawal));
        }

        public AddTenderResult AddTender(PaymentRequest paymentRequest)
        {
            return ProcessScoRequest(service =>
            {
                AddTenderResult result = service.AddTender(paymentRequest);

                // Amounts compare in native units. Paid 1000 against a total of 1000 clears
                // Receipt as finished; paid 400 against 1000 keeps the partially paid receipt.
                if (result != null && result.Success && result.Receipt != null)
                {
                    long paid = result.Receipt.Payments.NativePaymentPaidValue;
                    long total = result.Receipt.NativePaymentTotalValue;
                    Receipt = paid >= total ? null : result.Receipt;
                }
                
                if (result != null)
                {
                    // The same paid-versus-total test decides whether the stage is cleared.
                    bool paymentIsFullyCompleated = result.Success && result.Receipt != null && result.Receipt.Payments.NativePaymentPaidValue >= result.Receipt.NativePaymentTotalValue;
                    
                    // The stage is also cleared by a failure that carries no receipt and no error
                    // code.
                    if ((!result.Success && result.Receipt == null && result.ErrorType == ErrorType.NoErrorCode) || paymentIsFullyCompleated)
                        ReceiptProcessingState = null;
                }

                return result;
            });
        }

        public VoidEntryResult VoidEntry(VoidEntryRequest voidEntryRequest)
        {
            return ProcessScoRequest(service =>
            {
                // The position is read before the call so its PLU and name can still be logged and
                // reported after removal; Receipt must be non-null and the index in range, or the
                // exception leaves the request after the pending flag is reset.
                ReceiptPosition voidingPosition = Receipt.Positions[voidEntryRequest.PositionNumber];
                logger.InfoFormat("Removing receipt entry <{0}, {1}>", voidingPosition.FullPlu, voidingPosition.Article.ArticleName);
                VoidEntryResult result = service.VoidEntry(voidEntryRequest);
                if (result != null && result.Success)
                {
                    // Removed is filled here from the snapshot taken before the call.
                    result.Removed = new List<ReceiptPosition> { voidingPosition };
                    Receipt = result.Receipt;
                    logger.InfoFormat("Removed receipt entry <{0}, {1}>", voidingPosition.FullPlu, voidingPosition.Article.ArticleName);
                }
                else if (result == null)
                {
                    logger.InfoFormat("Removing receipt entry <{0}, {1}> failed", voidingPosition.FullPlu, voidingPosition.Article.ArticleName);
                }
                else
                {
                    logger.InfoFormat("Removing receipt entry <{0}, {1}> failed: status ({2}), error - {3} ({4})",
                        voidingPosition.FullPlu, voidingPosition.Article.ArticleName, result.Status, result.ErrorType, result.ErrorMessage);
                }
                return result;
            });
        }

        public VoidEntryResult VoidEntries(VoidEntriesRequest voidEntriesRequest)
        {
            // Indexes come from the current receipt and are taken highest first. If positions 1
            // and 3 match, 3 is voided before 1, so voiding a later entry cannot shift a lower
            // index that is still waiting.
            var positionsToVoidWithIndex = Receipt.Positions
                .Select((pos, index) => Tuple.Create(pos, index))
                .Where(t => voidEntriesRequest.Filter(t.Item1))
                .Reverse()
                .ToList();

            // If no position matches, this fresh result is returned with an empty Removed list and
            // the receipt left as is.
            VoidEntryResult voidResult = new VoidEntryResult();
            List<ReceiptPosition> removedPositions = new List<ReceiptPosition>();
            foreach (Tuple<ReceiptPosition, int> positionWithIndex in positionsToVoidWithIndex)
            {
                // Each VoidEntry is a separate wrapped request, so the pending flag drops between
                // entries; a null reply becomes a new result so the Success check has an object.
                voidResult = VoidEntry(new VoidEntryRequest()
                {
                    PositionNumber = positionWithIndex.Item2
                }) ?? new VoidEntryResult();

                // Stops at the first failure; entries voided before it stay voided and are still
                // reported.
                if (!voidResult.Success)
                {                    
                    break;
                }

                removedPositions.AddRange(voidResult.Removed);
            }

            // The returned result carries the last reply's status and error together with every
            // position removed so far.
            voidResult.Removed = removedPositions;
            if (voidResult.Receipt != null)
                Receipt = voidResult.Receipt;

            return voidResult;
        }

        public SpecialFunctionResult RunSpecialOperation(string specialOperationName)
        {
            return ProcessScoRequest(service => service.RunSpecialOperation(specialOperationName));
        }

        public PriceChangeResult ChangePrice(PriceChangeInfo priceChangeInfo)
        {
            return ProcessScoRequest(service =>
            {
                PriceChangeResult result = service.ChangePrice(priceChangeInfo);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public LogoutResult LogOut(LogoutRequest logoutRequest)
        {
            return ProcessScoRequest(service =>
            {
                LogoutResult result = service.LogOut(logoutRequest);
                if (result != null)
                {
                    // UserAlreadyLoggedOff also counts as logged out. Any other failure keeps
                    // Ready, and a null reply leaves the state unchanged.
                    State = result.Success || result.ErrorType == ErrorType.UserAlreadyLoggedOff ? CashRegisterState.WaitingForLogin : CashRegisterState.Ready;
                }
                return result;
            });
        }

        public VerifyUserResponse VerifyUser(VerifyUserRequest verifyUserRequest)
        {
            // User checks go directly to scoService and do not touch the pending flag.
            return scoService.VerifyUser(verifyUserRequest);
        }

        public VerifyPermissionResult VerifyUserRights(VerifyPermissionsRequest verifyPermissionsRequest)
        {
            return scoService.VerifyUserRights(verifyPermissionsRequest);
        }

        public GetNfcCardDataResult GetNfcCardData(GetNfcCardDataRequest getNfcCardDataRequest)
        {
            // Refuses with ScoBusy while another wrapped request runs; the other request methods
            // have no such check.
            if (IsAnyPendingOperation)
                return new GetNfcCardDataResult { Success = false, ErrorType = ErrorType.ScoBusy };
            
            return ProcessScoRequest(service => service.GetNfcCardData(getNfcCardDataRequest));
        }

        public GetGiftCardDataResult GetGiftCardData(GetGiftCardDataRequest getGiftCardDataRequest)
        {
            return ProcessScoRequest(service => service.GetGiftCardData(getGiftCardDataRequest));
        }

        public AddPaymentOrderResult AddPaymentOrderByToken(GetPaymentOrderByTokenRequest getNfcCardKeyRequest)
        {
            return ProcessScoRequest(service => service.AddPaymentOrderByToken(getNfcCardKeyRequest));
        }

        /// <summary>
        /// Both public overloads build one request, either by PLU or from a Base64 document, and
        /// share the private path below.
        /// </summary>
        public AddItemResult AddDocumentByPlu(string plu)
        {
            AddDocumentRequest addDocumentRequest = new AddDocumentRequest() { DocumentPlu = plu };
            return AddDocument(addDocumentRequest);
        }

        public AddItemResult AddDocument(string encodedDocument)
        {
            AddDocumentRequest addDocumentRequest = new AddDocumentRequest() {Base64EncodedDocument = encodedDocument};
            return AddDocument(addDocumentRequest);
        }

        private AddItemResult AddDocument(AddDocumentRequest addDocumentRequest)
        {
            return ProcessScoRequest(service =>
            {
                AddItemResult result = service.AddDocument(addDocumentRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public AddItemResult AddBoardingPass(AddBoardingPassRequest addBoardingPassRequest)
        {
            return ProcessScoRequest(service =>
            {
                AddItemResult result = service.AddBoardingPass(addBoardingPassRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public BeginEnteringPaymentResult BeginEnteringPayment(BeginEnteringPaymentRequest beginEnteringPaymentRequest)
        {
            return ProcessScoRequest(service =>
            {
                BeginEnteringPaymentResult result = service.BeginEnteringPayment(beginEnteringPaymentRequest);
                
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }

                // Keyed on ErrorType rather than Success, so any reply carrying NoErrorCode moves
                // the stage to Payment.
                if (result != null && result.ErrorType == ErrorType.NoErrorCode)
                {
                    ReceiptProcessingState = CashRegister.ReceiptProcessingState.Payment;
                }

                return result;
            });
        }

        public EndEnteringPaymentResult EndEnteringPayment(EndEnteringPaymentRequest endEnteringPaymentRequest)
        {
            return ProcessScoRequest(service =>
            {
                EndEnteringPaymentResult result = service.EndEnteringPayment(endEnteringPaymentRequest);
                
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }

                // Same rule as BeginEnteringPayment, returning the stage to SCO.
                if (result != null && result.ErrorType == ErrorType.NoErrorCode)
                {
                    ReceiptProcessingState = CashRegister.ReceiptProcessingState.SCO;
                }

                return result;
            });
        }

        public GetGiftCardDetailsResponse GetGiftCard(GetGiftCardDetailsRequest getGiftCardDetailsRequest)
        {
            return ProcessScoRequest(service => service.GetGiftCardDetails(getGiftCardDetailsRequest));
        }

        public void RequestShutdown()
        {
            // Uses the void overload; nothing from the reply is kept.
            ProcessScoRequest(service => service.RequestShutdown());
        }

        public void CancelCardOperation()
        {
            // Called directly, so it can run while a wrapped request is still in progress.
            scoService.CancelCardOperation();
        }

        /// <summary>
        /// Each transform method replaces Receipt with the reply's receipt only on success.
        /// </summary>
        public TransformToInvoiceResult TransformToInvoice(TransformToInvoiceRequest transformRequest)
        {
            return ProcessScoRequest(service =>
            {
                TransformToInvoiceResult result = service.TransformToInvoice(transformRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public TransformToFullInvoiceResult TransformToFullInvoice(TransformToFullInvoiceRequest transformRequest)
        {
            return ProcessScoRequest(service =>
            {
                TransformToFullInvoiceResult result = service.TransformToFullInvoice(transformRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public TransformToSimplifiedInvoiceResult TransformToSimplifiedInvoice(TransformToSimplifiedInvoiceRequest transformRequest)
        {
            return ProcessScoRequest(service =>
            {
                TransformToSimplifiedInvoiceResult result = service.TransformToSimplifiedInvoice(transformRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public TransformToStandardReceiptWithNipResult TransformToStandardReceiptWithNip(TransformToStandardReceiptWithNipRequest transformRequest)
        {
            return ProcessScoRequest(service =>
            {
                TransformToStandardReceiptWithNipResult result = service.TransformToStandardReceiptWithNip(transformRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        public TransformToStandardReceiptResult TransformToStandardReceipt(TransformToStandardReceiptRequest transformRequest)
        {
            return ProcessScoRequest(service =>
            {
                TransformToStandardReceiptResult result = service.TransformToStandardReceipt(transformRequest);
                if (result != null && result.Success)
                {
                    Receipt = result.Receipt;
                }
                return result;
            });
        }

        /// <summary>
        /// Each Subscribe hands back the subject's disposable; disposing it ends that subscription
        /// only.
        /// </summary>
        public IDisposable Subscribe(IObserver<LorleRelRegisterService> observer)
        {
            return stateSubject.Subscribe(observer);
        }

        public IDisposable Subscribe(IObserver<CashRegisterStateChange> observer)
        {
            return cashRegisterStateChangeSubject.Subscribe(observer);
        }

        public IDisposable Subscribe(IObserver<CashRegisterReceiptChange> observer)
        {
            return cashRegisterReceiptChangeSubject.Subscribe(observer);
        }
        
        /// <summary>
        /// The flag is set before the call and cleared in finally, so an exception from scoService
        /// still leaves it false before propagating.
        /// </summary>
        private TResult ProcessScoRequest<TResult>(Func<IScoService, TResult> request)
        {
            IsAnyPendingOperation = true;
            try
            {
                TResult result = request.Invoke(scoService);
                return result;
            }
            finally
            {
                IsAnyPendingOperation = false;
            }
        }

        private void ProcessScoRequest(Action<IScoService> request)
        {
            IsAnyPendingOperation = true;
            try
            {
                request.Invoke(scoService);
            }
            finally
            {
                IsAnyPendingOperation = false;
            }
        }

        /// <summary>
        /// Runs until ThreadManager reports it is no longer running.
        /// </summary>
        private void CashRegisterObserver()
        {
            SimpleGuard guard = new SimpleGuard();
            CashRegisterInfo previous = null;

            while (ThreadManager.Instance.IsRunning)
            {
                // Sleeps first, so the first poll comes about a second after start; the running
                // check after the sleep lets shutdown exit without one more poll.
                Thread.Sleep(1000);
                if (!ThreadManager.Instance.IsRunning)
                    return;
                try
                {
                    // Skips polling while a request is pending, so polled data cannot overwrite
                    // state halfway through a request; continue goes back to sleep.
                    if (processingScoRequest.Value)
                        continue;
                    guard.Check();

                    CashRegisterInfo info = scoService.GetCashRegisterInfo();

                    // Only a successful reply that differs from the last applied one is pushed.
                    // Unchanged polls cost nothing beyond the call.
                    if (info != null && info.Success && !info.Equals(previous))
                    {
                        logger.InfoFormat("Cash register info received {0}", info);
                        Identity = new CashRegisterIdentity(info.CashRegisterVersion, info.CashRegisterNumber, info.ShopNumber, info.CashRegisterServerHost);
                        State = info.IsUserLogged ? CashRegisterState.Ready : CashRegisterState.WaitingForLogin;
                        // A null CurrentReceipt clears Receipt and with it both verification
                        // flags.
                        Receipt = info.CurrentReceipt;
                        IsPaperEnding = info.IsPaperEnding;
                        previous = info;
                        logger.Info(String.Format("Received CashRegisterState [{0}]", State));
                    }

                    guard.Success();

                }
                catch (SimpleGuard.CheckException)
                {
                    // On CheckException the register drops to WaitingForInitialization and its
                    // receipt is cleared, once per outage; resetting previous makes the next
                    // successful reply apply even if it matches the old one.
                    guard.Fail();
                    if (!Equals(State, CashRegisterState.WaitingForInitialization))
                    {
                        State = CashRegisterState.WaitingForInitialization;
                        Receipt = null;
                    }
                    previous = null;
                }
                catch (Exception)
                {
                    // Any other exception is recorded on the guard but leaves state, receipt and
                    // previous as they were.
                    guard.Fail();
                }

            }
        }
    }
}
