/*
 * Loyalty card on the receipt: opens the card scan screen, adds a scanned or typed card through the
 * articles service, and tells whether a card can still be added (an open receipt without one).
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class LoyaltyCardHelper : ILoyaltyCardHelper
    {
        private readonly IArticlesService articlesService;
        private readonly INavigationService navigationService;
        private readonly LorleRelRegisterService cashRegisterService;

        public LoyaltyCardHelper(IArticlesService articlesService, INavigationService navigationService, LorleRelRegisterService cashRegisterService)
        {
            this.articlesService = articlesService;
            this.navigationService = navigationService;
            this.cashRegisterService = cashRegisterService;
        }

        /// <summary>
        /// The caller cannot await this method. Nothing happens if no card can be added or if the
        /// LoyaltyCardScan target is not an IInputScreen of AddLoyaltyCardResult.
        /// </summary>
        public async void ScanLoyalty()
        {
            // The check comes before navigation, so the scan screen never opens without an open
            // receipt or when a card is already on it.
            if (CanAddLoyaltyCard() && navigationService.NavigateTo("LoyaltyCardScan") is IInputScreen<AddLoyaltyCardResult> screen)
            {
                AddLoyaltyCardResult result = await screen.TaskCompletionSource.Task;
                // A result with AddCard false adds nothing; a cancelled task makes the await
                // throw.
                if (result.AddCard)
                {
                    await AddLoyalty(result.LoyaltyCardNumber, result.PluInputMode);
                }
            }
        }

        public Task AddLoyalty(string plu, global::CashRegister.Entities.PluInputMode inputMode)
        {
            // Always adds the card as LoyaltyCardType.Default with two empty callbacks; this
            // method itself does not check CanAddLoyaltyCard.
            return articlesService.AddLoyaltyCard(plu, LoyaltyCardType.Default, inputMode, () => { }, () => { });
        }

        public bool CanAddLoyaltyCard()
        {
            // True only for an open receipt that has no loyalty card yet.
            return cashRegisterService.Receipt != null && !cashRegisterService.IsAnyLoyaltyCardOnReceipt;
        }
    }
}
