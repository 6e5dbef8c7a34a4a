/*
 * Decides when to ask the customer for paid carrier bags and adds them to the receipt. The
 * constructor loads the bag configuration once from the application configuration and normalises
 * it. Each mode allows asking at one point: on receipt open, before payment, or from the receipt
 * view. The open and payment checks also require that no paid bag is on the receipt yet. Handling
 * shows the bag amount screen and adds the chosen count by setting a quantity and then publishing
 * the bag barcode as if it were scanned.
 */
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.Base.Interfaces.Interactions.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.Services
{
    internal class PaidBagsService : IPaidBagsService
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IAddMultipleArticlesService addMultipleArticlesService;
        private readonly LorleRelRegisterService cashRegisterFacade;
        private readonly INavigationService navigationService;
        private readonly ILog logger = LogManager.GetLogger(typeof(PaidBagsService));

        private PaidBagsConfiguration config;

        public PaidBagsService(IEventAggregator eventAggregator,
            IAddMultipleArticlesService addMultipleArticlesService,
            LorleRelRegisterService cashRegisterFacade,
            INavigationService navigationService)
        {
            this.eventAggregator = eventAggregator;
            this.addMultipleArticlesService = addMultipleArticlesService;
            this.cashRegisterFacade = cashRegisterFacade;
            this.navigationService = navigationService;

            ApplyConfiguration();
        }

        /// <summary>
        /// True only in OnReceiptView mode; bags already on the receipt are not checked here.
        /// </summary>
        public bool IsAddingBagsOnReceiptViewEnabled => config.AskForAmountMode == PaidBagsConfiguration.AskForPaidBagsMode.OnReceiptView;

        /// <summary>
        /// False once any receipt line's FullPlu is in the paid bag barcode list, so the customer
        /// is asked only once.
        /// </summary>
        public bool IsAskingForPaidBagsOnReceiptOpenAllowed() => config.AskForAmountMode == PaidBagsConfiguration.AskForPaidBagsMode.OnOpen && !IsAnyPaidBagOnReceipt();

        public async Task HandlePaidBagsOnReceiptOpen()
        {
            await InternalHandle();
        }

        public bool IsAskingForPaidBagsOnGoToPaymentAllowed() => config.AskForAmountMode == PaidBagsConfiguration.AskForPaidBagsMode.BeforePayment && !IsAnyPaidBagOnReceipt();

        public async Task<EnterPaymentResult> HandlePaidBagsOnGoToPayment()
        {
            var response = await InternalHandle();
            // Only Proceed continues to payment; any other input result aborts it.
            return response == InputResultType.Proceed ? EnterPaymentResult.Proceed : EnterPaymentResult.Abort;
        }

        public async Task AddPaidBagsToReceipt(int numberOfPaidBags)
        {
            // The quantity is set before the barcode event so that one scan adds that many bags;
            // for example, 3 bags give quantity 3 and a single barcode event.
            addMultipleArticlesService.SetQuantity(new Quantity(numberOfPaidBags));
            // Adds bags with the single PaidBagBarcode, while the check for existing bags uses
            // PaidBagBarcodeList.
            var barcodeEntered = new BarcodeEnteredEvent(new Barcode(config.PaidBagBarcode, global::CashRegister.Entities.PluInputMode.Barcode));
            eventAggregator.BeginPublishOnUIThread(barcodeEntered);
            // Waits on the event's own awaiter, so the method completes once the event has been
            // handled.
            await barcodeEntered.GetAwaiter();
        }

        /// <summary>
        /// A null receipt counts as having no bags.
        /// </summary>
        private bool IsAnyPaidBagOnReceipt() => cashRegisterFacade.Receipt != null && cashRegisterFacade.Receipt.Positions.Any(dto => config.PaidBagBarcodeList.Contains(dto.FullPlu));

        private async Task<InputResultType> InternalHandle()
        {
            var enterBagAmount = new EnterBagAmountViewModel(config);
            navigationService.NavigateTo(enterBagAmount);
            var inputResult = await enterBagAmount.TaskCompletionSource.Task;
            // Proceed with zero bags still returns Proceed without adding anything.
            if (inputResult.Result == InputResultType.Proceed && inputResult.Data > 0)
            {
                logger.Debug($"Customer wants {inputResult} bags");
                await AddPaidBagsToReceipt(inputResult.Data);
            }

            return inputResult.Result;
        }

        private void ApplyConfiguration()
        {
            try
            {
                config = Singleton<ApplicationConfiguration>.Instance.PaidBags;
                // An empty barcode forces InActive mode, so none of the asking checks can pass.
                config.AskForAmountMode = string.IsNullOrEmpty(config.PaidBagBarcode)
                    ? PaidBagsConfiguration.AskForPaidBagsMode.InActive
                    : config.AskForAmountMode;
                // Clamps the amounts: MinimalAmount -2 becomes 0, and DefaultAmount 1 with
                // MinimalAmount 2 becomes 2.
                config.MinimalAmount = System.Math.Max(0, config.MinimalAmount);
                config.DefaultAmount = System.Math.Max(config.DefaultAmount, config.MinimalAmount);
            }
            catch (System.Exception)
            {
                // Only logs; any fields assigned before the exception keep their new values.
                logger.Debug("Invalid PaidBags configuration");
            }
            
        }
    }
}
