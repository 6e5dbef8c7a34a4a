/*
 * Contract for a register session that extends the read-only state provider with operations for
 * login, items, loyalty cards, transactions, tenders, voids, cash movements, user checks, card
 * data, documents and receipt transforms. Each operation takes a request object or a string and
 * returns its own result type synchronously, unlike the Task-based payment interfaces. Observers
 * can subscribe to state changes, to receipt changes and to the service itself.
 */
using System;
using System.Collections.Generic;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Events;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister
{
    public interface LorleRelRegisterService
        : LorleRelRegisterStateProvider,
            IObservable<CashRegisterStateChange>,
            IObservable<CashRegisterReceiptChange>,
            IObservable<LorleRelRegisterService>
    {
        /// <summary>
        /// AvailablePayments is annotated non-null, so callers can enumerate it without a null
        /// check.
        /// </summary>
        [NotNull]
        IEnumerable<Payment> AvailablePayments { get; }

        /// <summary>
        /// The nullable age and visual verification flags have three states; null is distinct from
        /// false.
        /// </summary>
        bool? IsAnAdult { get; set; }

        bool? IsVisuallyVerified { get; set; }

        bool IsPaperEnding { get; }

        /// <summary>
        /// A null ReceiptProcessingState is distinct from every enum value, including Composing.
        /// </summary>
        ReceiptProcessingState? ReceiptProcessingState { get; }

        bool IsAnyPendingOperation { get; }

        LoginResult Login(LoginRequest loginRequest);
        GetItemResult GetItemDetails(string itemCode);
        AddItemResult AddItem(AddItemRequest addItemRequest);
        AddItemResult AddLoyaltyCard(AddLoyaltyCardRequest addLoyaltyCardRequest);
        OpenTransactionResult OpenTransaction(OpenTransactionRequest openRequest);
        bool IsCurrentReceiptStarted();
        VoidTransactionResult VoidTransaction(VoidTransactionRequest voidTransaction);
        CashDepositResult ExecuteCashDeposit(CashDepositRequest cashDeposit);
        CashWithdrawalResult ExecuteCashWithdrawal(CashWithdrawalRequest cashWithdrawal);
        AddTenderResult AddTender(PaymentRequest paymentRequest);
        VoidEntryResult VoidEntry(VoidEntryRequest voidEntryRequest);
        /// <summary>
        /// VoidEntries returns the same VoidEntryResult as VoidEntry, so single and multiple voids
        /// report through one type.
        /// </summary>
        VoidEntryResult VoidEntries(VoidEntriesRequest voidEntriesRequest);
        SpecialFunctionResult RunSpecialOperation(string specialOperationName);
        LogoutResult LogOut(LogoutRequest logoutRequest);
        PriceChangeResult ChangePrice(PriceChangeInfo priceChangeInfo);
        VerifyUserResponse VerifyUser(VerifyUserRequest verifyUserRequest);
        VerifyPermissionResult VerifyUserRights(VerifyPermissionsRequest verifyPermissionsRequest);
        GetNfcCardDataResult GetNfcCardData(GetNfcCardDataRequest getNfcCardDataRequest);
        GetGiftCardDataResult GetGiftCardData(GetGiftCardDataRequest getNfcCardDataRequest);
        AddPaymentOrderResult AddPaymentOrderByToken(GetPaymentOrderByTokenRequest getNfcCardKeyRequest);
        /// <summary>
        /// Documents and boarding passes are added through AddItemResult, the same result type as
        /// AddItem.
        /// </summary>
        AddItemResult AddDocumentByPlu(string plu);
        AddItemResult AddDocument(string encodedDocument);
        AddItemResult AddBoardingPass(AddBoardingPassRequest addBoardingPassRequest);
        /// <summary>
        /// BeginEnteringPayment and EndEnteringPayment are separate calls, each with its own
        /// request and result type.
        /// </summary>
        BeginEnteringPaymentResult BeginEnteringPayment(BeginEnteringPaymentRequest beginEnteringPaymentRequest);
        EndEnteringPaymentResult EndEnteringPayment(EndEnteringPaymentRequest endEnteringPaymentRequest);
        GetGiftCardDetailsResponse GetGiftCard(GetGiftCardDetailsRequest getGiftCardDetailsRequest);
        /// <summary>
        /// RequestShutdown and CancelCardOperation return nothing, so callers receive no outcome
        /// from them.
        /// </summary>
        void RequestShutdown();
        void CancelCardOperation();
        /// <summary>
        /// Each of the five transform methods has its own request and result pair.
        /// </summary>
        TransformToInvoiceResult TransformToInvoice(TransformToInvoiceRequest transformRequest);
        TransformToFullInvoiceResult TransformToFullInvoice(TransformToFullInvoiceRequest transformRequest);
        TransformToSimplifiedInvoiceResult TransformToSimplifiedInvoice(TransformToSimplifiedInvoiceRequest transformRequest);
        TransformToStandardReceiptWithNipResult TransformToStandardReceiptWithNip(TransformToStandardReceiptWithNipRequest transformRequest);
        TransformToStandardReceiptResult TransformToStandardReceipt(TransformToStandardReceiptRequest transformRequest);
    }
}
