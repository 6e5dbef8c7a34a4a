/*
 * Contract for asynchronous receipt article operations: adding articles by barcode, optionally
 * with a quantity, voiding the receipt or one position, age checks, boarding passes and loyalty
 * cards. Observers receive ArticleProcessingEvent instances, such as the aborted and error events.
 */
using System;
using System.Threading.Tasks;
using Core.Types;

using global::CashRegister.Entities;

using SelfCheckout.Base.Interfaces.Entities;

using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.Interfaces
{
   public interface IArticlesService : IObservable<ArticleProcessingEvent>
   {
      /// <summary>
      /// Unlike VoidReceiptPosition, voiding the whole receipt takes a dialog service. Attendant
      /// information is optional in both.
      /// </summary>
      Task VoidReceipt(VoidRequester requester, [NotNull] IModalDialogService dialogService, [CanBeNull] AttendantInformation attendantInformation = null);
      Task AddArticle([NotNull] Barcode barcode, Action setBusyAction, Action setIdleAction);
      Task AddArticle([NotNull] Quantity quantity, [NotNull] Barcode barcode, Action setBusyAction, Action setIdleAction);
      Task VoidReceiptPosition(VoidRequester requester, [NotNull] ReceiptPosition receiptPosition, [CanBeNull] AttendantInformation attendantInformation = null);
      Task RemoveAgeArticles();
      Task SignalCustomerAgeVerifiedPositively();
      Task SignalCustomerAgeVerifiedNegatively();
      Task<bool> AddBoardingPass(string flightNumber, string destinationAirport, string boardingPassNumber);
      Task AddLoyaltyCard(string loyaltyCardNumber, LoyaltyCardType type, PluInputMode pluInputMode, Action setBusyAction, Action setIdleAction, bool stateTransition = false);
   }
}
