/*
 * Declares the cash register service contract and its open status. The service covers login and
 * logout, opening and voiding transactions, adding items, loyalty cards, documents and boarding
 * passes, voiding entries, tenders and payment entry, user and rights verification, and converting
 * between invoice and receipt forms. It is observable in three ways: receipt snapshots, open
 * status, and the service itself. Calls are synchronous apart from AddTender, the only method
 * returning a Task.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.Engine.Services.Interfaces
{
	/// <summary>
	/// Closed is the first member, so a default CashRegisterStatus value is Closed.
	/// </summary>
	public enum CashRegisterStatus
	{
		Closed,
		Opened
	}

	/// <summary>
	/// Implements IObservable three times, so a subscriber picks the stream it follows by the
	/// observer's type argument.
	/// </summary>
	public interface LorleRelRegisterService : IObservable<ReceiptDto>, IObservable<CashRegisterStatus>, IObservable<LorleRelRegisterService>
	{
		LoginResult Login(LoginRequest loginRequest);
		GetItemResult GetItemDetails(string itemCode);
		AddItemResult AddItem(AddItemRequest addItemRequest);
		AddItemResult AddLoyaltyCard(AddLoyaltyCardRequest addLoyaltyCardRequest);

		OpenTransactionResult OpenTransaction(OpenTransactionRequest openRequest);
		bool IsCurrentReceiptStarted();

		VoidTransactionResult VoidTransaction(VoidTransactionRequest voidTransaction);
		/// <summary>
		/// The only asynchronous call here; callers await the tender result.
		/// </summary>
		Task<AddTenderResult> AddTender(PaymentRequest paymentRequest);

		CashRegisterInfo GetCashRegisterInfo();
		VoidEntryResult VoidEntry(VoidEntryRequest voidEntryRequest);
		VoidEntryResult VoidEntries(VoidEntriesRequest voidEntriesRequest);
		SpecialFunctionResult RunSpecialOperation(string specialOperationName);
		LogoutResult LogOut(LogoutRequest logoutRequest);
		PriceChangeResult ChangePrice(PriceChangeInfo priceChangeInfo);
		VerifyUserResponse VerifyUser(VerifyUserRequest verifyUserRequest);
		VerifyPermissionResult VerifyUserRights(VerifyPermissionsRequest verifyPermissionsRequest);
		GetNfcCardDataResult GetNfcCardData(GetNfcCardDataRequest getNfcCardDataRequest);
		AddPaymentOrderResult AddPaymentOrderByToken(GetPaymentOrderByTokenRequest getNfcCardKeyRequest);
		AddItemResult AddDocumentByPlu(string plu);
		AddItemResult AddDocument(string encodedDocument);
		AddItemResult AddBoardingPass(AddBoardingPassRequest addBoardingPassRequest);
		DiscountsPerArticleResponse GetDiscountsPerArticle(DiscountsPerArticleRequest discountPerArticleRequest);
		BeginEnteringPaymentResponse BeginEnteringPayment(BeginEnteringPaymentRequest beginEnteringPaymentRequest);
		EndEnteringPaymentResponse EndEnteringPayment(EndEnteringPaymentRequest endEnteringPaymentRequest);	

		void RequestShutdown();
		void UpdateReceipt();

		CashRegisterIdentity Identity { get; }
		CashRegisterStatus OpenStatus { get; }

		/// <summary>
		/// Receipt, IsAnAdult and IsPaperEnding are settable, so code holding the service can
		/// change this state directly.
		/// </summary>
		ReceiptDto Receipt { get; set; }
		/// <summary>
		/// Nullable bool, so null is a third state separate from true and false.
		/// </summary>
		bool? IsAnAdult { get; set; }
		bool IsPaperEnding { get; set; }

		/// <summary>
		/// Unsigned counts, so they cannot be negative.
		/// </summary>
		uint NumberOfLoyaltyCards { get; }
		uint NumberOfOlcasCards { get; }

		TransformToInvoiceResult TransformToInvoice(TransformToInvoiceRequest transformRequest);
		TransformToFullInvoiceResult TransformToFullInvoice(TransformToFullInvoiceRequest transformRequest);
		TransformToSimplifiedInvoiceResult TransformToSimplifiedInvoice(TransformToSimplifiedInvoiceRequest transformRequest);
		TransformToStandardReceiptWithNipResult TransformToStandardReceiptWithNip(TransformToStandardReceiptWithNipRequest transformRequest);
		TransformToStandardReceiptResult TransformToStandardReceipt(TransformToStandardReceiptRequest transformRequest);
	}
}
