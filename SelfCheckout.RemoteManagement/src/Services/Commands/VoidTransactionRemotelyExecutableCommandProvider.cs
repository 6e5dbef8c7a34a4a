/*
 * Offers a remote attendant command that voids the open receipt after a yes/no confirmation. The
 * provider tracks whether a receipt is started through a subscription to the register service and
 * raises canExecuteChanged when that changes. CreateCommand gives each run a new command object.
 * Its Start only asks the question, returning a YesNoQuestion POS action with result Continue, and
 * ContinueWith acts on the answer: anything but Ok rejects, while Ok voids the transaction on a
 * worker thread and, on success, requests the TransactionVoided state transition.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Entities;

namespace SelfCheckout.RemoteManagement.Services.Commands
{
    /// <summary>
    /// Voids the open transaction from afar, once the operator has confirmed it.
    /// </summary>
    internal class VoidTransactionRemotelyExecutableCommandProvider : AttendantCommandProvider, IRemotelyExecutableAttendantCommandCreator
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IScoStateService scoStateService;
        /// <summary>
        /// Mirrors IsCurrentReceiptStarted as last seen by the subscription callback. It starts
        /// false, so CanExecute reports false until the register first reports a started receipt.
        /// </summary>
        private bool isInState;

        public VoidTransactionRemotelyExecutableCommandProvider(LorleRelRegisterService cashRegisterService, IScoStateService scoStateService)
            : base("{2D9B7A64-51C8-4F0E-8B3A-E7149C6D0A25}", "Anuluj transakcję", "VoidTransactionScoRight")
        {
            this.cashRegisterService = cashRegisterService;
            this.scoStateService = scoStateService;
            // The callback re-reads the receipt state on each notification and raises
            // canExecuteChanged only when the value flips, so repeated notifications with the same
            // state stay silent.
            cashRegisterService.Subscribe((LorleRelRegisterService service) =>
            {
                var started = service.IsCurrentReceiptStarted();
                if (isInState != started)
                {
                    isInState = started;
                    canExecuteChanged?.Invoke(this);
                }
            });
        }

        /// <summary>
        /// CommandId and CommandDescription forward the base Id and Description; CommandType is a
        /// fixed tag.
        /// </summary>
        public string CommandId => Id;

        public string CommandType => "VoidTransaction";

        public string CommandDescription => Description;

        public override bool CanExecute()
        {
            return isInState;
        }

        public override IAttendantCommand CreateCommand()
        {
            return new VoidTransactionCommand(Id, cashRegisterService, scoStateService);
        }

        private class VoidTransactionCommand : IAttendantCommand
        {
            private readonly LorleRelRegisterService cashRegisterService;
            private readonly IScoStateService scoStateService;
            /// <summary>
            /// Generated once per command object, so the question sent by Start carries an id that
            /// belongs to this run only.
            /// </summary>
            private readonly string posActionId = Guid.NewGuid().ToString();

            public string CommandId { get; }

            public VoidTransactionCommand(string commandId, LorleRelRegisterService cashRegisterService, IScoStateService scoStateService)
            {
                CommandId = commandId;
                this.cashRegisterService = cashRegisterService;
                this.scoStateService = scoStateService;
            }

            /// <summary>
            /// Touches nothing on the register. A Continue result carrying a YesNoQuestion means
            /// the operator's answer comes back later through ContinueWith, which does the voiding.
            /// </summary>
            public Task<CommandExecutionResult> Start(CommandExecutionContext context)
            {
                return Task.FromResult(new CommandExecutionResult
                {
                    CommandId = CommandId,
                    Result = GeneralOperationResult.Continue,
                    PosAction = new PosAction { PosActionId = posActionId, Type = PosActionType.YesNoQuestion, Msg = "Anulować transakcję?" }
                });
            }

            public Task<CommandExecutionResult> ContinueWith(CommandExecutionContext context)
            {
                // Any answer other than Ok, such as a No, ends the run as Rejected with the
                // answer's enum name as the reason, and nothing is voided.
                if (context.PosActionResponse.Result != PosActionResult.Ok)
                    return Task.FromResult(new CommandExecutionResult { CommandId = CommandId, Result = GeneralOperationResult.Rejected, RejectionReason = context.PosActionResponse.Result.ToString() });

                // The register call runs on a thread-pool task. The state transition is requested
                // only after a successful void, and a failed void returns Rejected with the
                // register's error message.
                return Task.Run(() =>
                {
                    // Each void request gets its own new message GUID, separate from posActionId.
                    var result = cashRegisterService.VoidTransaction(new VoidTransactionRequest { MessageGuid = Guid.NewGuid().ToString() });
                    if (result.Success)
                        scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionVoided);
                    return new CommandExecutionResult
                    {
                        CommandId = CommandId,
                        Result = result.Success ? GeneralOperationResult.Accepted : GeneralOperationResult.Rejected,
                        RejectionReason = result.Success ? null : result.ErrorMessage
                    };
                });
            }

            /// <summary>
            /// Start only builds a result, so there is nothing for Abort to undo.
            /// </summary>
            public void Abort()
            {
            }
        }
    }
}
