/*
 * Attendant command whose availability is left entirely to the assisted-mode service, replacing
 * the base access-right check. Executing it starts assisted mode directly on the calling thread,
 * without the task executor.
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
    // Puts the current customer transaction in assisted mode.
    public class AssistModeCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(AssistModeCommand));
        private readonly IAssistedModeService assistedModeService;

        public AssistModeCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IAssistedModeService assistedModeService, IScoStateService scoStateService)
            : base(taskExecutor, attendantService, "button.assistMode", null)
        {
            this.assistedModeService = assistedModeService;
            // Every lane state change raises PropertyChanged for IsEnabled. Through
            // OnPropertyChanged this also fires CanExecuteChanged, so bound buttons query again.
            scoStateService.AsObservable().Subscribe(change => OnPropertyChanged(nameof(IsEnabled)));
        }

        public override bool IsEnabled => CanExecute(null);

        public override bool CanExecute(object parameter)
        {
            // Does not call base, so only the service decides whether the command is offered.
            return assistedModeService.CanStartInCustomerTransaction();
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Assist mode");
            assistedModeService.StartAssistedMode();
        }
    }
}
