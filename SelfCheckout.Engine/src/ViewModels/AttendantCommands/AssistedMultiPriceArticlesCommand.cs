/*
 * Attendant command that searches the current receipt backwards for the newest article position
 * flagged multi-price, asks for a money amount, and sends a price change for that position with a
 * fresh message GUID. CanExecute and Execute share the same search, so the command is offered only
 * while such a position exists. No access right is checked.
 */
using System;
using log4net;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.CashRegister.Entities;
namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Lets the attendant give the price of the multi-price article just added: the last receipt
    // position whose article is multi-price gets the price entered.
    public class AssistedMultiPriceArticlesCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(AssistedMultiPriceArticlesCommand));
        private readonly IProvideValueService provideValueService;
        private readonly LorleRelRegisterService cashRegisterService;

        public AssistedMultiPriceArticlesCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IProvideValueService provideValueService,
            LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.assistedMultiPriceArticles", null)
        {
            this.provideValueService = provideValueService;
            this.cashRegisterService = cashRegisterService;
        }

        public override bool CanExecute(object parameter)
        {
            return LastMultiPricePosition() >= 0;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Assisted multi-price articles");
            TaskExecutor.ExecuteAsync(async () =>
            {
                // The index is taken before the prompt. The position chosen is therefore the one
                // that was last when the attendant pressed the button, not one added while typing.
                int index = LastMultiPricePosition();
                int? newPrice = await provideValueService.GetInt("label.enterNewPrice", InputValueType.Money);
                // Execute can run without CanExecute having been asked, so -1 is rejected here
                // too. A cancelled prompt (null) sends nothing.
                if (index >= 0 && newPrice.HasValue)
                {
                    cashRegisterService.ChangePrice(new PriceChangeInfo { MessageGuid = Guid.NewGuid().ToString(), PositionNumber = index, NewPrice = newPrice.Value });
                }
            });
        }

        /// <summary>
        /// Returns the zero-based list index of the last Article position whose article has
        /// MultiPrice true, or -1 when there is no receipt or no match. Example: [Article multi,
        /// Article single, Discount] gives 0. A position with a null Article does not match,
        /// through ?. and == true.
        /// </summary>
        private int LastMultiPricePosition()
        {
            var positions = cashRegisterService.Receipt?.Positions;
            if (positions == null)
            {
                return -1;
            }
            for (int i = positions.Count - 1; i >= 0; i--)
            {
                if (positions[i].Type == ReceiptPositionType.Article && positions[i].Article?.MultiPrice == true)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
