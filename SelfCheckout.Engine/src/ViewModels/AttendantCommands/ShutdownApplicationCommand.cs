/*
 * Closes the application on an attendant's request, and is enabled only while the cash register's
 * current receipt is null. The cash register service is used only to read that receipt. Execute
 * logs the request and leaves the shutdown itself to ShutdownHelper.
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
    // Closes the application (no receipt open).
    public class ShutdownApplicationCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ShutdownApplicationCommand));
        private readonly LorleRelRegisterService cashRegisterService;

        public ShutdownApplicationCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.shutdownApplication", null)
        {
            this.cashRegisterService = cashRegisterService;
        }

        public override bool CanExecute(object parameter)
        {
            // Re-checked on every query. Opening a transaction disables the command until the
            // receipt is null again.
            return cashRegisterService.Receipt == null;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Shutdown application");
            ShutdownHelper.ShutdownApplication();
        }
    }
}
