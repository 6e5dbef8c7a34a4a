/*
 * Gates the reboot on the cash register having no current receipt, so it is not offered in the
 * middle of a transaction. Execute writes one log line and leaves the whole reboot to
 * ShutdownHelper.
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
using SelfCheckout.Engine.Utils;
namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Closes the application and runs the workstation's reboot command (ExternalCommands).
    public class RebootWorkstationCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(RebootWorkstationCommand));
        private readonly LorleRelRegisterService cashRegisterService;

        public RebootWorkstationCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.rebootWorkstation", null)
        {
            this.cashRegisterService = cashRegisterService;
        }

        public override bool CanExecute(object parameter)
        {
            // Evaluated on each query with nothing cached; any non-null receipt disables the
            // command until the register's receipt is null again.
            return cashRegisterService.Receipt == null;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Reboot workstation");
            ShutdownHelper.RebootWorkstation();
        }
    }
}
