/*
 * Attendant command, offered only while the lane awaits a customer, that logs out at the cash
 * register on the task executor. Only a non-null, successful logout result publishes a
 * LineClosedNotification on a background thread through the Caliburn event aggregator. A failed or
 * missing result publishes nothing. The lane's state stream is observed so that the enabled state
 * follows each change.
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
using SelfCheckout.CashRegister.Responses;
using Caliburn.Micro;
namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Closes the lane: logs the workstation out at the cash register and tells the engine the line
    // is closed.
    public class CloseLineCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(CloseLineCommand));
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IScoStateService scoStateService;
        private readonly Caliburn.Micro.IEventAggregator eventAggregator;

        public CloseLineCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService, IScoStateService scoStateService, Caliburn.Micro.IEventAggregator eventAggregator)
            : base(taskExecutor, attendantService, "button.closeLine", null)
        {
            this.cashRegisterService = cashRegisterService;
            this.scoStateService = scoStateService;
            this.eventAggregator = eventAggregator;
            // Each state change re-raises IsEnabled, and through OnPropertyChanged also
            // CanExecuteChanged.
            scoStateService.AsObservable().Subscribe(change => OnPropertyChanged(nameof(IsEnabled)));
        }

        public override bool IsEnabled => CanExecute(null);

        public override bool CanExecute(object parameter)
        {
            return scoStateService.CurrentState.Type == ScoStateType.AwaitingCustomer;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Close line");
            TaskExecutor.ExecuteAsync(() =>
            {
                LogoutResult result = cashRegisterService.LogOut(new LogoutRequest { MessageGuid = Guid.NewGuid().ToString() });
                // Testing for null first keeps a missing response from throwing; in that case
                // nothing is published.
                if (result != null && result.Success)
                {
                    eventAggregator.PublishOnBackgroundThread(new Notifications.LineClosedNotification());
                }
            });
        }

        /// <summary>
        /// Carries only the attendant; Execute never reads its parameter.
        /// </summary>
        public class Context : ExecutionContext
        {
            public Context([NotNull] AttendantInformation attendantInformation) : base(attendantInformation)
            {
            }
        }
    }
}
