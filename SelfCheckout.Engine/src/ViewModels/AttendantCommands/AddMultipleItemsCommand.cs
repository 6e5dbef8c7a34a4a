/*
 * Attendant command that asks the value-input service for a quantity without decimals and, if a
 * positive number comes back, stores it in the add-multiple-articles service. The button is greyed
 * out while the cash register reports a pending operation. No access right is passed, so the base
 * CanExecute always allows it. The prompt runs on the task executor, so Execute returns before the
 * attendant answers.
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
using SelfCheckout.Base.Interfaces.Entities;
namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Asks the attendant for a quantity; the next article scanned is added that many times.
    public class AddMultipleItemsCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(AddMultipleItemsCommand));
        private readonly IProvideValueService provideValueService;
        private readonly IAddMultipleArticlesService addMultipleArticlesService;
        private readonly LorleRelRegisterService cashRegisterService;

        public AddMultipleItemsCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IProvideValueService provideValueService,
            IAddMultipleArticlesService addMultipleArticlesService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.addMultipleItems", null)
        {
            this.provideValueService = provideValueService;
            this.addMultipleArticlesService = addMultipleArticlesService;
            this.cashRegisterService = cashRegisterService;
        }

        public override bool IsEnabled => !cashRegisterService.IsAnyPendingOperation;

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Add multiple items");
            TaskExecutor.ExecuteAsync(async () =>
            {
                int? quantity = await provideValueService.GetInt("label.enterAmount", InputValueType.QuantityWithoutDecimalPart);
                // This is a lifted comparison. A null (prompt cancelled) compares false, as do 0
                // and negatives. For example, entering 0 leaves the service's quantity untouched.
                if (quantity > 0)
                {
                    // Value cannot throw here, because null already failed the check above.
                    addMultipleArticlesService.SetQuantity(new Quantity(quantity.Value));
                }
            });
        }
    }
}
