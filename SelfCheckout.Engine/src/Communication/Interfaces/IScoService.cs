/*
 * Contracts between the engine and the cash register. IScoService covers the transaction life
 * cycle: login, opening a transaction, adding items, cards, documents and tenders, voiding, cash
 * deposits and withdrawals, and turning a receipt into an invoice or back into a receipt. Each
 * call takes a request object and returns a matching result object. ISendAnswersFacade pairs a
 * check with a save for each message type, so an answer saved for a message can be looked up again
 * in the same shape.
 */
using System;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using Core.Types;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Communication.Interfaces
{
    public interface IScoService
    {
        LoginResult Login(LoginRequest loginRequest);

        /// <summary>
        /// Marked NotNull, so callers must pass a code.
        /// </summary>
        GetItemResult GetItemDetails([NotNull] string itemCode);

        AddItemResult AddItem(AddItemRequest addItemRequest);

        AddItemResult AddLoyaltyCard(AddLoyaltyCardRequest addLoyaltyCardRequest);

        OpenTransactionResult OpenTransaction(OpenTransactionRequest openRequest);

        /// <summary>
        /// Returns only a flag, unlike the other calls, which return result objects.
        /// </summary>
        bool IsCurrentReceiptStarted();
        
        VoidTransactionResult VoidTransaction(VoidTransactionRequest voidTransaction);

        CashDepositResult ExecuteCashDeposit(CashDepositRequest cashDeposit);

        CashWithdrawalResult ExecuteCashWithdrawal(CashWithdrawalRequest cashWithdrawal);

        AddTenderResult AddTender(PaymentRequest paymentRequest);

        CashRegisterInfo GetCashRegisterInfo();

        VoidEntryResult VoidEntry(VoidEntryRequest voidEntryRequest);

        SpecialFunctionResult RunSpecialOperation(string specialOperationName);

        LogoutResult LogOut(LogoutRequest logoutRequest);

        PriceChangeResult ChangePrice(PriceChangeInfo priceChangeInfo);

        VerifyUserResponse VerifyUser(VerifyUserRequest verifyUserRequest);

        VerifyPermissionResult VerifyUserRights(VerifyPermissionsRequest verifyPermissionsRequest);

        GetNfcCardDataResult GetNfcCardData(GetNfcCardDataRequest getNfcCardDataRequest);

        GetGiftCardDataResult GetGiftCardData(GetGiftCardDataRequest getGiftCardDataRequest);

        AddPaymentOrderResult AddPaymentOrderByToken(GetPaymentOrderByTokenRequest getNfcCardKeyRequest);

        AddItemResult AddDocument(AddDocumentRequest addDocumentRequest);

        AddItemResult AddBoardingPass(AddBoardingPassRequest addBoardingPassRequest);

        /// <summary>
        /// Entering a payment is bracketed by a begin call and an end call, each with its own
        /// request and result type.
        /// </summary>
        BeginEnteringPaymentResult BeginEnteringPayment(BeginEnteringPaymentRequest beginEnteringPaymentRequest);
        EndEnteringPaymentResult EndEnteringPayment(EndEnteringPaymentRequest endEnteringPaymentRequest);

        GetGiftCardDetailsResponse GetGiftCardDetails(GetGiftCardDetailsRequest getGiftCardDetailsRequest);

        void RequestShutdown();

        void CancelCardOperation();
        /// <summary>
        /// Five transforms, each to a different document kind and each with its own request and
        /// result type.
        /// </summary>
        TransformToInvoiceResult TransformToInvoice(TransformToInvoiceRequest transformRequest);
        TransformToFullInvoiceResult TransformToFullInvoice(TransformToFullInvoiceRequest transformRequest);
        TransformToSimplifiedInvoiceResult TransformToSimplifiedInvoice(TransformToSimplifiedInvoiceRequest transformRequest);
        TransformToStandardReceiptWithNipResult TransformToStandardReceiptWithNip(TransformToStandardReceiptWithNipRequest transformRequest);
        TransformToStandardReceiptResult TransformToStandardReceipt(TransformToStandardReceiptRequest transformRequest);
    }

    public interface ISendAnswersFacade
    {
        /// <summary>
        /// Each CheckInfMessageWasSend overload returns a bool. Where it has an out parameter, that
        /// parameter has the answer shape taken by the SaveResult overload for the same message
        /// type. Cancel and banner messages carry no answer.
        /// </summary>
        bool CheckInfMessageWasSend(PosMessage message, out BasicOption? result);
        bool CheckInfMessageWasSend(DataNeeded message, out Tuple<BasicOption?, string> result);
        bool CheckInfMessageWasSend(CustomerEditRequest message, out Tuple<BasicOption?, CustomerDto> result);
        bool CheckInfMessageWasSend(CancelMessage message);
        bool CheckInfMessageWasSend(CancelInput message);
        bool CheckInfMessageWasSend(BannerMessage message);

        void SaveResult(PosMessage message, BasicOption? result);
        void SaveResult(DataNeeded message, Tuple<BasicOption?, string> result);
        void SaveResult(CustomerEditRequest message, Tuple<BasicOption?, CustomerDto> result);
        void SaveResult(CancelMessage message);
        void SaveResult(CancelInput message);
        void SaveResult(BannerMessage message);
    }
}
