/*
 * Before the payment view opens, offers a loyalty card scan when a card can be added and none is
 * on the receipt. It makes sure a transaction exists, optionally asks the customer first, then
 * waits for the scan screen's AddLoyaltyCardResult. A new number that passes the configured regex,
 * if one is set, is added while a status screen shows. The result's GoToPayment flag decides
 * whether entering payment continues.
 */
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Core.Types;
using log4net;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using System.Threading;
using SelfCheckout.Engine.ViewModels.Interfaces;
using System;

namespace SelfCheckout.Engine.Payments
{
    public class ScanLoyaltyCardBeforePaymentAction : IBeforeEnterPaymentViewAction
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ScanLoyaltyCardBeforePaymentAction));

        private readonly FlowConfiguration configuration;

        private readonly LorleRelRegisterService cashRegisterService;
        private readonly INavigationService navigationService;
        private readonly IModalDialogService dialogService;
        private readonly ILoyaltyCardHelper loyaltyCardHelper;

        public ScanLoyaltyCardBeforePaymentAction(
            LorleRelRegisterService cashRegisterService, 
            INavigationService navigationService,
            IModalDialogService dialogService,
            ILoyaltyCardHelper loyaltyCardHelper)
        {
            this.cashRegisterService = cashRegisterService;
            this.navigationService = navigationService;
            this.dialogService = dialogService;
            this.loyaltyCardHelper = loyaltyCardHelper;

            configuration = ApplicationConfiguration.Instance.Flow;
        }

        public bool ShouldExecute() =>
            loyaltyCardHelper.CanAddLoyaltyCard() && !cashRegisterService.IsAnyLoyaltyCardOnReceipt;

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            var result = true;
            // Opens a transaction with a default request when there is no receipt yet, so the card
            // has a receipt to be added to.
            if (cashRegisterService.Receipt == null)
            {
                cashRegisterService.OpenTransaction(new OpenTransactionRequest());
            }

            var doAskForLoyaltyCard = true;
            // Without the confirmation setting, the scan screen opens straight away; declining the
            // confirmation skips scanning and still returns EnterConfirmed.
            if (configuration.ShowConfirmationBeforeScanLoyalty)
            {
                doAskForLoyaltyCard = await ConfirmScanningLoyalty();
            }
            
            if (doAskForLoyaltyCard)
            {
                result = await HandleLoyaltyCard();
            }

            return result ? EnterPaymentResult.EnterConfirmed : EnterPaymentResult.EnterCancelled;
        }

        private async Task<bool> ConfirmScanningLoyalty()
        {        
            try
            {
                // No real cancellation token is supplied, so the dialog ends through its own
                // answer; a cancellation exception is still mapped to false.
                return await dialogService.ShowInputDialog<bool>("AskForLoyaltyCardView", new AskForLoyaltyCardConfiguration.Builder()
                    .WithCancellationToken(CancellationToken.None)
                    .Build());
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        private async Task<bool> HandleLoyaltyCard()
        {
            Logger.Debug("Opening Loyalty Card Screen");

            // If navigation does not return an input screen for AddLoyaltyCardResult, scanning is
            // skipped and true is returned.
            if (navigationService.NavigateTo("LoyaltyCardScan") is IInputScreen<AddLoyaltyCardResult> screen)
            {
                await screen.TaskCompletionSource.Task;

                var result = screen.TaskCompletionSource.Task.Result;

                Logger.Debug($"Received result: {result.LoyaltyCardNumber} {result.AddCard} {result.GoToPayment}");

                string loyaltyCardNumber = result.LoyaltyCardNumber;
                bool goDirectlyToPayment = result.GoToPayment;
                var pluInputMode = result.PluInputMode;

                // AddCard already requires a non-empty number that is not yet added; the
                // whitespace check also drops numbers made only of spaces.
                if (result.AddCard && !string.IsNullOrWhiteSpace(loyaltyCardNumber))
                {
                    var needToAddCard = true;

                    if (!string.IsNullOrWhiteSpace(configuration.LoyaltyCardRegex))
                    {
                        var regex = new Regex(configuration.LoyaltyCardRegex);
                        // IsMatch succeeds if the pattern matches anywhere in the number, unless
                        // the configured pattern anchors itself with ^ and $; a number that does
                        // not match is not added and causes no message.
                        needToAddCard = regex.IsMatch(loyaltyCardNumber);
                    }

                    if (needToAddCard)
                    {
                        // The status screen closes when the using block ends, even if adding the
                        // card throws.
                        using (dialogService.OpenStatusScreen(MessageText.Resource("ScoMessage.AddingToReceipt")))
                        {
                            await loyaltyCardHelper.AddLoyalty(loyaltyCardNumber, pluInputMode);
                        }
                    }
                }

                // False here makes ExecuteAsync return EnterCancelled, whether or not a card was
                // added.
                return goDirectlyToPayment;
            }

            return true;
        }
    }
}
