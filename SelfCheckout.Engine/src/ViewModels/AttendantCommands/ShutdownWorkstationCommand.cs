/*
 * Shuts the workstation down on an attendant's request, offered only when the cash register holds
 * no receipt. Execute writes one log entry and passes control to
 * ShutdownHelper.ShutdownWorkstation. The register service is read for that receipt check and
 * nothing else.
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
    // Closes the application and runs the workstation's shutdown command (ExternalCommands).
    public class ShutdownWorkstationCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ShutdownWorkstationCommand));
        private readonly LorleRelRegisterService cashRegisterService;

        public ShutdownWorkstationCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.shutdownWorkstation", null)
        {
            this.cashRegisterService = cashRegisterService;
        }

        public override bool CanExecute(object parameter)
        {
            // Nothing is cached, so the answer follows the register's receipt as it is at the
            // moment the command is asked.
            return cashRegisterService.Receipt == null;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Shutdown workstation");
            ShutdownHelper.ShutdownWorkstation();
        }
    }
}
