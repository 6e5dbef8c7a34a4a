/*
 * Builds the attendant commands the security scale module offers, from services injected once into
 * the factory. Each Create method except one constructs a new command instance per call. The
 * shared services are handed to that command. The void-transaction method instead returns the
 * single injected VoidTransactionCommand. The void-entry command is not returned directly; it is
 * wrapped inside the abandon-add-item command.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class SecurityScaleCommandFactory
    {
        private readonly VoidTransactionCommand voidTransactionCommand;
        private readonly VoidEntryCommand voidEntryCommand;
        private readonly IModalDialogService dialogService;
        private readonly IAttendantService attendantService;
        private readonly ISecurityScaleService securityScaleService;
        private readonly ITaskExecutor taskExecutor;

        public SecurityScaleCommandFactory(IAttendantService attendantService, ISecurityScaleService securityScaleService,
                            ITaskExecutor taskExecutor, VoidTransactionCommand voidTransactionCommand, VoidEntryCommand voidEntryCommand,
                            IModalDialogService dialogService)
        {
            this.attendantService = attendantService;
            this.securityScaleService = securityScaleService;
            this.taskExecutor = taskExecutor;
            this.voidTransactionCommand = voidTransactionCommand;
            this.voidEntryCommand = voidEntryCommand;
            this.dialogService = dialogService;
        }

        /// <summary>
        /// The interrupt command is an AbandonAddItemCommand built around the injected
        /// VoidEntryCommand, so interrupting reuses that void-entry instance.
        /// </summary>
        public AttendantCommand CreateInterruptPendingOperationCommand()
        {
            return new AbandonAddItemCommand(voidEntryCommand, attendantService, taskExecutor, securityScaleService);
        }

        public AttendantCommand CreateConfirmBagScaleWeightCommand()
        {
            return new ConfirmBagScaleWeightCommand(attendantService, taskExecutor, securityScaleService);
        }

        /// <summary>
        /// Every call returns the same instance, so any state that command holds is shared by all
        /// callers.
        /// </summary>
        public AttendantCommand CreateVoidTransactionCommand()
        {
            return voidTransactionCommand;
        }

        public AttendantCommand CreateConfirmCustomerOwnBagCommand()
        {
            return new ConfirmCustomerOwnBagCommand(attendantService, taskExecutor, securityScaleService);
        }

        public AttendantCommand CreateRejectCustomerOwnBagCommand()
        {
            return new RejectCustomerOwnBagCommand(attendantService, taskExecutor, securityScaleService);
        }

        /// <summary>
        /// Only the soft-zero command receives the modal dialog service, and it passes that service
        /// to TareHelper when run.
        /// </summary>
        public AttendantCommand CreateSoftZeroCommand()
        {
            return new SoftZeroCommand(attendantService, taskExecutor, securityScaleService, dialogService);
        }
    }
}
