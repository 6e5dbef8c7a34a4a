/*
 * Shows a marketing screen before the payment view whenever the before-payment marketing image
 * exists on disk. It builds a commercial view model for the image's resource id and navigates to
 * it. The view model's completion source then decides whether payment continues.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Payments
{
    public class DisplayCommercialBeforeEnterPaymentViewAction : IBeforeEnterPaymentViewAction
    {
        private static string MarketingImageBeforePaymentFileName = "Resources/Marketing/Images/marketing.images.before-payment.png";
        private static string MarketingImageBeforePaymentResourceId = "marketing.images.before-payment";

        private readonly Func<string, CommercialViewModel> commercialViewModelFactory;
        private readonly INavigationService navigationService;

        public DisplayCommercialBeforeEnterPaymentViewAction(
            [NotNull] Func<string, CommercialViewModel> commercialViewModelFactory,
            [NotNull] INavigationService navigationService)
        {
            this.commercialViewModelFactory = commercialViewModelFactory;
            this.navigationService = navigationService;
        }

        public bool ShouldExecute()
        {
            // The path is relative, so File.Exists resolves it against the process's current
            // working directory.
            return File.Exists(MarketingImageBeforePaymentFileName);
        }

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            var commercialViewModel = commercialViewModelFactory(MarketingImageBeforePaymentResourceId);

            navigationService.NavigateTo(commercialViewModel);

            // True from the screen gives EnterConfirmed and false gives EnterCancelled; this waits
            // for as long as the screen leaves the task incomplete.
            return await commercialViewModel.TaskCompletionSource.Task
                ? EnterPaymentResult.EnterConfirmed
                : EnterPaymentResult.EnterCancelled;
        }
    }
}
