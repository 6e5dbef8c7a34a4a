/*
 * The scan-item core. AddArticle asks the cash register for the code's details, takes the weight
 * of a weighed article from the customer scale, opens the transaction on the cash register when
 * none is open, adds the item (in the quantity set beforehand, if any) and moves the state machine to
 * ReceiptAddArticle with the added positions (and the weight of an article weighed at the lane). A refused code or a failed call is published as an
 * ArticleProcessingErrorEvent; unless an observer handles it, the customer is shown the error's
 * message (ScoMessage.<ErrorType>). Voids go through the void controller of their requester (the
 * attendant's commands use the attendant's), age articles are voided when the customer's age is
 * not confirmed, and loyalty cards, boarding passes and documents are added as positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using ScannedPluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.Services
{
    /// <summary>
    /// Cash register calls run through Task.Run and are awaited; where a result is checked, a null
    /// result counts as a failure with ErrorType.Internal.
    /// </summary>
    public class ArticlesService : IArticlesService
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IScoStateService scoStateService;
        private readonly IModalDialogService dialogService;
        private readonly IVoidReceiptControllerFactory voidReceiptControllerFactory;
        private readonly IAddMultipleArticlesService addMultipleArticlesService;
        /// <summary>
        /// Observers of this subject get each ArticleProcessingErrorEvent before any dialog is
        /// shown, see ReportError.
        /// </summary>
        private readonly Subject<ArticleProcessingEvent> articleProcessing = new Subject<ArticleProcessingEvent>();
        private readonly ILog logger = LogManager.GetLogger(typeof(ArticlesService));

        public ArticlesService(LorleRelRegisterService cashRegisterService, IScoStateService scoStateService,
            IModalDialogService dialogService, IVoidReceiptControllerFactory voidReceiptControllerFactory,
            IAddMultipleArticlesService addMultipleArticlesService)
        {
            this.addMultipleArticlesService = addMultipleArticlesService;
            this.cashRegisterService = cashRegisterService;
            this.scoStateService = scoStateService;
            this.dialogService = dialogService;
            this.voidReceiptControllerFactory = voidReceiptControllerFactory;
        }

        public IDisposable Subscribe(IObserver<ArticleProcessingEvent> observer)
        {
            return articleProcessing.Subscribe(observer);
        }

        // A quantity set beforehand (several items, paid bags) applies to this one article.
        public Task AddArticle(Barcode barcode, Action setBusyAction, Action setIdleAction)
        {
            Quantity quantity = null;
            if (addMultipleArticlesService.IsCustomQuantitySet())
            {
                quantity = addMultipleArticlesService.GetQuantityOfArticle();
                // The quantity is reset before the cash register is asked, so a refused code or a
                // failed call still uses it up.
                addMultipleArticlesService.ResetQuantity();
            }
            return AddArticle(quantity, barcode, setBusyAction, setIdleAction);
        }

        public async Task AddArticle(Quantity quantity, Barcode barcode, Action setBusyAction, Action setIdleAction)
        {
            // Busy is signalled before the first await and idle in the finally block, so the idle
            // action runs on every exit, including early returns after errors and exceptions.
            setBusyAction?.Invoke();
            try
            {
                logger.Info($"Adding article {barcode}");
                // The lookup runs on the thread pool so the caller is not blocked while the cash
                // register answers.
                GetItemResult details = await Task.Run(() => cashRegisterService.GetItemDetails(barcode.Code));
                if (details == null || !details.Success)
                {
                    await ReportError(details?.ErrorType ?? ErrorType.Internal);
                    return;
                }

                long? storedQuantity = quantity?.Value.ToDBStorageType();
                WeighedArticleData weighedArticleData = null;
                // A quantity set beforehand is sent as it is, so the scale is read only for
                // weighed articles that have none.
                if (storedQuantity == null && details.WeighingRequired)
                {
                    ScaleWeight weight = ScaleWeightHelper.Instance.UpdateWeight();
                    // A scale error or a weight of zero or less refuses the article before any
                    // transaction is opened.
                    if (weight.Code != global::CashRegister.Base.Interfaces.ScaleErrorCode.NoError || weight.Weight <= 0)
                    {
                        await ReportError(ErrorType.WeightningRequired);
                        return;
                    }
                    // The weight is multiplied by 1000 and truncated: 0.2506 becomes 250, and that
                    // same number goes into the item request and the weighed-article data.
                    storedQuantity = (long)(weight.Weight * 1000);
                    weighedArticleData = new WeighedArticleData(0, (int)storedQuantity);
                }

                // The first article of a sale opens the transaction; a receipt that is already
                // open is reused.
                if (cashRegisterService.Receipt == null)
                {
                    await Task.Run(() => cashRegisterService.OpenTransaction(new OpenTransactionRequest()));
                }

                AddItemResult result = await Task.Run(() => cashRegisterService.AddItem(new AddItemRequest
                {
                    ItemCode = barcode.Code,
                    Quantity = storedQuantity,
                    PluInputMode = ToPluInputMode(barcode.Source)
                }));
                if (result == null || !result.Success)
                {
                    await ReportError(result?.ErrorType ?? ErrorType.Internal);
                    return;
                }

                // With no entry or no positions the trigger gets an empty list rather than null,
                // and the weighed data stays null unless the scale was read above.
                scoStateService.RequestTransition(new TransactionArticleAddedScoStateTransitionTrigger(
                    result.Entry?.Positions ?? new List<ReceiptPosition>(), barcode.Source, weighedArticleData));
            }
            finally
            {
                setIdleAction?.Invoke();
            }
        }

        public async Task VoidReceipt(VoidRequester requester, IModalDialogService dialogService, AttendantInformation attendantInformation = null)
        {
            // The attendant's void-receipt command selects the attendant's void controller, but
            // the original requester is still passed to the controller and into the
            // VoidTransactionEvent.
            var controller = voidReceiptControllerFactory.Create(
                requester == VoidRequester.VoidReceiptCommand ? VoidRequester.Attendant : requester, dialogService, attendantInformation);
            // The controller decides whether the void runs; the delegate only performs it, then
            // either reports the event and moves the state machine or reports the error.
            await controller.VoidReceipt(async (ds, ai) =>
            {
                VoidTransactionResult result = await Task.Run(() => cashRegisterService.VoidTransaction(new VoidTransactionRequest()));
                if (result != null && result.Success)
                {
                    SelfCheckoutEventsHandler.HandleEvent(new VoidTransactionEvent(requester));
                    scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionVoided);
                }
                else
                {
                    await ReportError(result?.ErrorType ?? ErrorType.Internal);
                }
            }, requester);
        }

        public async Task VoidReceiptPosition(VoidRequester requester, ReceiptPosition receiptPosition, AttendantInformation attendantInformation = null)
        {
            // The position is found by IndexOf in the current receipt, so it must equal an element
            // of that list; with no receipt or no match nothing happens and no error is shown.
            int index = cashRegisterService.Receipt?.Positions.IndexOf(receiptPosition) ?? -1;
            if (index < 0)
            {
                return;
            }

            // IndexOf gives a zero-based index, which is sent as the position number: the third
            // position is number 2.
            VoidEntryResult result = await Task.Run(() => cashRegisterService.VoidEntry(new VoidEntryRequest { PositionNumber = index }));
            if (result != null && result.Success)
            {
                scoStateService.RequestTransition(new TransactionArticleRemovedScoStateTransitionTrigger(result.Removed));
            }
            else
            {
                await ReportError(result?.ErrorType ?? ErrorType.Internal);
            }
        }

        public async Task RemoveAgeArticles()
        {
            var receipt = cashRegisterService.Receipt;
            if (receipt == null)
            {
                return;
            }

            // An article counts as age-restricted when its minimum customer age is above zero; the
            // same predicate is handed to the cash register as the void filter.
            Func<ReceiptPosition, bool> ageArticle = p => p.Article != null && p.Article.MinimumCustomerAge > 0;
            // Without such positions the cash register is not called and the state machine is not
            // moved.
            if (!receipt.Positions.Any(ageArticle))
            {
                return;
            }

            VoidEntryResult result = await Task.Run(() => cashRegisterService.VoidEntries(new VoidEntriesRequest { Filter = ageArticle }));
            if (result != null && result.Success)
            {
                scoStateService.RequestTransition(new TransactionArticleRemovedScoStateTransitionTrigger(result.Removed));
            }
        }

        public Task SignalCustomerAgeVerifiedPositively()
        {
            // Only the flag is set; the receipt is not touched and an already completed task is
            // returned.
            cashRegisterService.IsAnAdult = true;
            return Task.FromResult(0);
        }

        public Task SignalCustomerAgeVerifiedNegatively()
        {
            // A negative verification clears the flag and then voids the age articles already on
            // the receipt.
            cashRegisterService.IsAnAdult = false;
            return RemoveAgeArticles();
        }

        /// <summary>
        /// Returns whether the cash register accepted the boarding pass; when false comes back, the
        /// error has already been reported.
        /// </summary>
        public async Task<bool> AddBoardingPass(string flightNumber, string destinationAirport, string boardingPassNumber)
        {
            AddItemResult result = await Task.Run(() => cashRegisterService.AddBoardingPass(new AddBoardingPassRequest
            {
                FlightNumber = flightNumber,
                DestinationAirport = destinationAirport,
                BoardingPassNumber = boardingPassNumber
            }));
            if (result == null || !result.Success)
            {
                await ReportError(result?.ErrorType ?? ErrorType.Internal);
                return false;
            }
            return true;
        }

        public async Task AddLoyaltyCard(string loyaltyCardNumber, LoyaltyCardType type, ScannedPluInputMode pluInputMode, Action setBusyAction, Action setIdleAction, bool stateTransition = false)
        {
            setBusyAction?.Invoke();
            try
            {
                AddItemResult result = await Task.Run(() => cashRegisterService.AddLoyaltyCard(new AddLoyaltyCardRequest
                {
                    CardNumber = loyaltyCardNumber,
                    CardType = type,
                    PluInputMode = ToPluInputMode(pluInputMode)
                }));
                if (result == null || !result.Success)
                {
                    await ReportError(result?.ErrorType ?? ErrorType.Internal);
                    return;
                }

                // Only callers that pass stateTransition move the state machine; otherwise the
                // card is added to the receipt without a transition.
                if (stateTransition)
                {
                    scoStateService.RequestTransition(new TransactionArticleAddedScoStateTransitionTrigger(
                        result.Entry?.Positions ?? new List<ReceiptPosition>(), pluInputMode));
                }
            }
            finally
            {
                setIdleAction?.Invoke();
            }
        }

        /// <summary>
        /// Subject.OnNext calls observers synchronously, so an observer must set Handled during
        /// that call to suppress the customer dialog. The caller resumes only when the dialog task
        /// completes.
        /// </summary>
        private async Task ReportError(ErrorType error)
        {
            logger.Info($"Article processing error {error}");
            var errorEvent = new ArticleProcessingErrorEvent(error);
            articleProcessing.OnNext(errorEvent);
            if (!errorEvent.Handled)
            {
                await dialogService.ShowInformation(MessageText.Resource($"ScoMessage.{error}"), Recipient.Customer);
            }
        }

        private static PluInputMode ToPluInputMode(ScannedPluInputMode source)
        {
            // Only a manual entry maps to Keyboard; every other source is sent as a barcode scan.
            return source == ScannedPluInputMode.Manual ? PluInputMode.Keyboard : PluInputMode.BarCodeScanner;
        }
    }
}
