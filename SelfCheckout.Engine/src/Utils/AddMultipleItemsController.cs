/*
 * Runs the flow for adding one article several times. It asks for a whole-number amount, then
 * opens the "AddMultipleItems" input dialog set up with that amount to get a barcode. Finally it
 * passes both to the articles service. Cancelling either step ends the flow with nothing added.
 * The three services come from the constructor and are only read after that.
 */
using System;
using System.Threading.Tasks;
using Core.Types;
using log4net;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using static SelfCheckout.Engine.Services.Interfaces.InputValueType;

namespace SelfCheckout.Engine.Utils
{
    internal class AddMultipleItemsController
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(AddMultipleItemsCommand));
        private readonly IArticlesService articlesService;
        private readonly IModalDialogService dialogService;
        private readonly IProvideValueService provideValueService;

        public AddMultipleItemsController([NotNull] IProvideValueService provideValueService,
                                          [NotNull] IArticlesService articlesService,
                                          [NotNull] IModalDialogService dialogService)
        {
            this.provideValueService = provideValueService;
            this.articlesService = articlesService;
            this.dialogService = dialogService;
        }

        public async Task Execute()
        {
            Tuple<BasicOption, Quantity> result = await GetAmount();
            if (result.Item1 == BasicOption.Cancel)
            {
                return;
            }

            Tuple<BasicOption?, Barcode> barcodeResult =
                await dialogService
                    .ShowInputDialog<Tuple<BasicOption?, Barcode>>("AddMultipleItems",
                                                                   new AddMultipleItemsConfiguration
                                                                            .Builder()
                                                                            .WithAmount(result.Item2)
                                                                            .Build());

            // Item1 is nullable here, so only an explicit Cancel stops the flow; a null option
            // goes on to the add.
            if (barcodeResult.Item1 == BasicOption.Cancel)
            {
                return;
            }

            logger.Debug($"Adding {result.Item2}x article {barcodeResult.Item2} to receipt");

            // Both callbacks are empty, so nothing here reacts to the outcome of the add beyond
            // awaiting the task.
            await articlesService.AddArticle(result.Item2, barcodeResult.Item2, () => { }, () => { });
        }

        private async Task<Tuple<BasicOption, Quantity>> GetAmount()
        {
            // The configured quantity mode only picks the input format the prompt uses; either way
            // the value read is an int.
            InputValueType type = Singleton<ApplicationConfiguration>.Instance.Flow.QuantityInputMode ==
                                  FlowConfiguration.AmountInputMode.Decimal3
                                      ? TenKiloWithNoDecimalPart
                                      : TenWithNoDecimalPart;

            int quantity = 0;
            // Zero and negative entries prompt again: entering 0 and then 3 loops once more and
            // yields 3. A null result or a cancelled task returns Cancel with a null quantity,
            // which Execute checks before it uses Item2.
            while (quantity <= 0)
            {
                try
                {
                    int? result = await provideValueService.GetInt("label.enterAmount",
                                                                   type,
                                                                   validate: null);
                    if (!result.HasValue)
                        return new Tuple<BasicOption, Quantity>(BasicOption.Cancel, null);

                    quantity = result.GetValueOrDefault(0);
                }
                catch (TaskCanceledException)
                {
                    return new Tuple<BasicOption, Quantity>(BasicOption.Cancel, null);
                }
            }

            return new Tuple<BasicOption, Quantity>(
                BasicOption.Confirm,
                new Quantity(type == QuantityWithDecimalPart
                                 ? Decimal3.FromDBStorageType(quantity)
                                 : quantity));
        }
    }
}
