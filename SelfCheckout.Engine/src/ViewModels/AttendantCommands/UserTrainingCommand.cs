/*
 * Starts the cash register's user-training operation from the attendant menu, and is available
 * only while the register has no receipt. The request runs on the task executor, so the menu does
 * not wait for it to finish.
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
    // Starts the cash register's user training operation (no receipt open).
    public class UserTrainingCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(UserTrainingCommand));
        private readonly LorleRelRegisterService cashRegisterService;

        public UserTrainingCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.userTraining", null)
        {
            this.cashRegisterService = cashRegisterService;
        }

        public override bool CanExecute(object parameter)
        {
            return cashRegisterService.Receipt == null;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: User training");
            // The operation is named by a fixed string. ExecuteAsync runs the call in the
            // background, so Execute returns before the register has finished.
            TaskExecutor.ExecuteAsync(() => cashRegisterService.RunSpecialOperation("userTraining"));
        }
    }
}
