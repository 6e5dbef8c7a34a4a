/*
 * Attendant command that prompts for a money amount and sends a price change, with a fresh message
 * GUID, for one receipt position. The position arrives through the command parameter, which must
 * be this class's Context. It is offered only while a receipt exists and the lane is in the
 * ReceiptIdle state; no access right is checked.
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

namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Asks the attendant for a new price of the selected receipt position and sends it to the cash
    // register.
    public class ChangePriceCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ChangePriceCommand));
        private readonly IProvideValueService provideValueService;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IScoStateService scoStateService;

        public ChangePriceCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IProvideValueService provideValueService,
            LorleRelRegisterService cashRegisterService, IScoStateService scoStateService)
            : base(taskExecutor, attendantService, "button.changePrice", null)
        {
            this.provideValueService = provideValueService;
            this.cashRegisterService = cashRegisterService;
            this.scoStateService = scoStateService;
        }

        public override bool CanExecute(object parameter)
        {
            return cashRegisterService.Receipt != null && scoStateService.CurrentState.Type == ScoStateType.ReceiptIdle;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Change price");
            // This is a direct cast. A parameter of another type throws InvalidCastException here,
            // before anything is queued. A null parameter passes the cast but fails at
            // context.PositionIndex inside the task.
            var context = (Context)parameter;
            TaskExecutor.ExecuteAsync(async () =>
            {
                int? newPrice = await provideValueService.GetInt("label.enterNewPrice", InputValueType.Money);
                // A cancelled prompt yields null and nothing is sent. Zero passes this check and
                // is sent as the new price.
                if (newPrice.HasValue)
                {
                    cashRegisterService.ChangePrice(new PriceChangeInfo { MessageGuid = Guid.NewGuid().ToString(), PositionNumber = context.PositionIndex, NewPrice = newPrice.Value });
                }
            });
        }

        public class Context : ExecutionContext
        {
            public Context([NotNull] AttendantInformation attendantInformation, int positionIndex) : base(attendantInformation)
            {
                PositionIndex = positionIndex;
            }

            /// <summary>
            /// Receipt position index, sent unchanged as PositionNumber.
            /// </summary>
            public int PositionIndex { get; }
        }
    }
}
