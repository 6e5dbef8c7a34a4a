/*
 * Turns on assisted mode and then asks the cash register to log in, without waiting for the login
 * to finish. The command is enabled when the assisted-mode service says it can start on the
 * cashier's shift. That answer can change with the workstation state, so the constructor re-raises
 * IsEnabled on every state-service notification. Execute calls StartAssistedMode synchronously
 * first, so the login request is queued only after that call has returned.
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
    // Opens a closed lane for a cashier's shift in assisted mode, then logs the workstation in.
    public class OpenLineInAssistedModeCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(OpenLineInAssistedModeCommand));
        private readonly IAssistedModeService assistedModeService;
        private readonly LorleRelRegisterService cashRegisterService;

        public OpenLineInAssistedModeCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IAssistedModeService assistedModeService, IScoStateService scoStateService, LorleRelRegisterService cashRegisterService)
            : base(taskExecutor, attendantService, "button.openLineInAssistedMode", null)
        {
            this.assistedModeService = assistedModeService;
            this.cashRegisterService = cashRegisterService;
            // Any workstation state change may change whether assisted mode can start, so each
            // notification makes bound controls re-read IsEnabled.
            scoStateService.AsObservable().Subscribe(change => OnPropertyChanged(nameof(IsEnabled)));
        }

        public override bool IsEnabled => CanExecute(null);

        public override bool CanExecute(object parameter)
        {
            return assistedModeService.CanStartOnCashierShift();
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Open line in assisted mode");
            assistedModeService.StartAssistedMode();
            // Each login request gets a fresh GUID string as its MessageGuid, and the task
            // executor runs it so Execute returns at once.
            TaskExecutor.ExecuteAsync(() => cashRegisterService.Login(new LoginRequest { MessageGuid = Guid.NewGuid().ToString() }));
        }

        /// <summary>
        /// Only forwards the attendant information, which must not be null, to ExecutionContext.
        /// </summary>
        public class Context : ExecutionContext
        {
            public Context([NotNull] AttendantInformation attendantInformation) : base(attendantInformation)
            {
            }
        }
    }
}
