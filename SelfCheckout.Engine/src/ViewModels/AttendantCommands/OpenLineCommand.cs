/*
 * Attendant command, offered only in the Closed state, that sends a login request with a new
 * message GUID to the cash register on the task executor. The Login result is not examined here,
 * and nothing is published.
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
    // Opens the lane: logs the workstation in at the cash register; the lane opens when the
    // cash register reports the login.
    public class OpenLineCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(OpenLineCommand));
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IScoStateService scoStateService;

        public OpenLineCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService, IScoStateService scoStateService)
            : base(taskExecutor, attendantService, "button.openLine", null)
        {
            this.cashRegisterService = cashRegisterService;
            this.scoStateService = scoStateService;
            // Re-raises IsEnabled on each lane state change, so the button enables as the state
            // reaches Closed and disables when it leaves.
            scoStateService.AsObservable().Subscribe(change => OnPropertyChanged(nameof(IsEnabled)));
        }

        public override bool IsEnabled => CanExecute(null);

        public override bool CanExecute(object parameter)
        {
            // Replaces the base access-right check without calling it.
            return scoStateService.CurrentState.Type == ScoStateType.Closed;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Open line");
            TaskExecutor.ExecuteAsync(() => cashRegisterService.Login(new LoginRequest { MessageGuid = Guid.NewGuid().ToString() }));
        }
    }
}
