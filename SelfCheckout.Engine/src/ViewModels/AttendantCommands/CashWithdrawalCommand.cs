/*
 * Attendant command that hands the cash register a withdrawal request with a fresh message GUID,
 * run on the task executor. It is offered only when the cash register reports no receipt; the base
 * access-right check is replaced, not combined.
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
    // Runs a cash withdrawal at the cash register (no receipt open).
    public class CashWithdrawalCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(CashWithdrawalCommand));
        private readonly LorleRelRegisterService cashRegisterService;

        public CashWithdrawalCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.cashWithdrawal", null)
        {
            this.cashRegisterService = cashRegisterService;
        }

        public override bool CanExecute(object parameter)
        {
            // Base is not called, so only the absence of a receipt counts.
            return cashRegisterService.Receipt == null;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Cash withdrawal");
            // A new GUID per run keeps repeated clicks apart as distinct requests. Whatever
            // ExecuteCashWithdrawal returns is ignored.
            TaskExecutor.ExecuteAsync(() => cashRegisterService.ExecuteCashWithdrawal(new CashWithdrawalRequest { MessageGuid = Guid.NewGuid().ToString() }));
        }
    }
}
