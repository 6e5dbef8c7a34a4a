/*
 * Shows the configured welcome message dialog when a new transaction starts, provided the
 * WelcomeMessage configuration node exists and there is text to show or a positive timeout; the
 * dialog's answer is ignored and the chain always continues.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine
{
    public class ShowWelcomeMessageAfterTransactionStartedAction : IAfterTransactionStartedAction
    {
        private readonly ShowWelcomeMessage showWelcomeMessage;
        private readonly IModalDialogService dialogService;

        public ShowWelcomeMessageAfterTransactionStartedAction(IModalDialogService dialogService)
        {
            this.dialogService = dialogService;
            if (Core.Configuration.Config.Root.HasNode("WelcomeMessage"))
            {
                showWelcomeMessage = new ShowWelcomeMessage(Core.Configuration.Config.Root["WelcomeMessage"]);
            }
            
        }

        public bool ShouldExecute()
        {
            if (showWelcomeMessage == null) return false;
            if (string.IsNullOrWhiteSpace(showWelcomeMessage.Header) &&
                string.IsNullOrWhiteSpace(showWelcomeMessage.Banner) &&
                string.IsNullOrWhiteSpace(showWelcomeMessage.Content))
            {
                // With header, banner and content all blank, the dialog still runs only for a
                // positive timeout: 3 seconds gives positive Ticks and the dialog is shown, while
                // zero skips it.
                return showWelcomeMessage.TimeoutMs.Ticks > 0;
            }
            return true;
        }

        public async Task<ChainedActionResult> ExecuteAsync()
        {
            // Awaited so that later actions wait until the dialog returns; its boolean result is
            // discarded.
            await dialogService.ShowInputDialog<bool>("WelcomeMessage",
                    new WelcomeMessageConfiguration.Builder()
                        .WithWelcomeMessage(showWelcomeMessage)
                        .Build());
            return ChainedActionResult.Continue;
        }
    }
}
