/*
 * Runs after a new transaction starts. It can first ask the customer whether to add a loyalty
 * card, then opens the loyalty card scan screen and checks the entered number against a configured
 * pattern before adding it to the receipt. It runs only when the WelcomeMessage configuration node
 * exists, loyalty scanning is enabled there, and the receipt holds no loyalty card yet. Declining,
 * cancelling, an empty number or a failed pattern all end the action with nothing added.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine
{
    public class ScanLoyaltyCardAfterTransactionStartedAction : IAfterTransactionStartedAction
    {
        private readonly ShowWelcomeMessage showWelcomeMessage;
        private readonly FlowConfiguration configuration;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly INavigationService navigationService;
        private readonly IModalDialogService dialogService;
        private readonly ILoyaltyCardHelper loyaltyCardHelper;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ScanLoyaltyCardAfterTransactionStartedAction));

        public ScanLoyaltyCardAfterTransactionStartedAction(LorleRelRegisterService cashRegisterService, INavigationService navigationService, IModalDialogService dialogService, ILoyaltyCardHelper loyaltyCardHelper)
        {
            this.cashRegisterService = cashRegisterService;
            this.navigationService = navigationService;
            this.dialogService = dialogService;
            this.loyaltyCardHelper = loyaltyCardHelper;
            // Flow settings and the welcome message node are read once per instance, and the class
            // is registered as a single instance, so later configuration changes are not seen.
            configuration = Core.Types.Singleton<ApplicationConfiguration>.Instance.Flow;

            if (Core.Configuration.Config.Root.HasNode("WelcomeMessage"))
            {
                showWelcomeMessage = new ShowWelcomeMessage(Core.Configuration.Config.Root["WelcomeMessage"]);
            }
        }

        public bool ShouldExecute()
        {
            // Without the WelcomeMessage node, showWelcomeMessage stays null and the action never
            // runs.
            return showWelcomeMessage != null && showWelcomeMessage.ScanLoyalty && !cashRegisterService.IsAnyLoyaltyCardOnReceipt;
        }

        public async Task<ChainedActionResult> ExecuteAsync()
        {
            // Defaults to true, so with the confirmation switched off the scan screen opens
            // directly.
            var shoudAddLoyalty = true;
            
            if (configuration.ShowConfirmationBeforeScanLoyalty)
            {
                shoudAddLoyalty = await ConfirmScanningLoyalty();
            }

            if (shoudAddLoyalty)
            {
                await HandleLoyaltyCard();
            }

            // Continue is returned whether or not a card was added, so this step never stops the
            // chain.
            return ChainedActionResult.Continue;
        }

        private async Task<bool> ConfirmScanningLoyalty()
        {
            try
            {
                return await dialogService.ShowInputDialog<bool>("AskForLoyaltyCardView",
                    new AskForLoyaltyCardConfiguration.Builder()
                        .WithCancellationToken(CancellationToken.None)
                        .Build());
            }
            catch (OperationCanceledException)
            {
                // A cancelled dialog counts as the customer declining the card.
                return false;
            }
        }

        private async Task HandleLoyaltyCard()
        {
            Logger.Debug("Opening Loyalty Card Screen");
            // If navigation does not yield an input screen of this result type, nothing happens
            // and no card is added.
            if (navigationService.NavigateTo("LoyaltyCardScan") is IInputScreen<AddLoyaltyCardResult> screen)
            {
                await screen.TaskCompletionSource.Task;
                // The task has already completed after the await above, so reading Result does not
                // block.
                var result = screen.TaskCompletionSource.Task.Result;
                Logger.Debug($"Received result: {result.LoyaltyCardNumber} {result.AddCard}");
                var loyaltyCardNumber = result.LoyaltyCardNumber;
                var pluInputMode = result.PluInputMode;
                if (result.AddCard && !string.IsNullOrWhiteSpace(loyaltyCardNumber))
                {
                    var isValid = true;
                    // An empty pattern setting turns validation off, and any non-blank number is
                    // accepted.
                    if (!string.IsNullOrWhiteSpace(configuration.LoyaltyCardRegex))
                    {
                        var regex = new Regex(configuration.LoyaltyCardRegex);
                        // IsMatch is not anchored unless the pattern itself is: the pattern \d{4}
                        // accepts "AB1234CD" as well as "1234".
                        isValid = regex.IsMatch(loyaltyCardNumber);
                    }

                    if (isValid)
                    {
                        // The status screen is disposed when AddLoyalty finishes or throws.
                        using (dialogService.OpenStatusScreen(Interfaces.MessageText.Resource("ScoMessage.AddingToReceipt")))
                        {
                            await loyaltyCardHelper.AddLoyalty(loyaltyCardNumber, pluInputMode);
                        }
                    }
                }
            }
        }
    }
}
