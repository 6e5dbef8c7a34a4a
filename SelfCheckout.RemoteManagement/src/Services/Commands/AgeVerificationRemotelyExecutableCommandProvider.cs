/*
 * Offers an age verification command while an AgeVerificationRequired alert is active and runs it
 * as a yes/no question. The provider listens to alert changes, keeps whether such an alert is
 * present, and raises its change event only when that flag flips. Each created command first
 * returns a Continue result with a yes/no POS action under its own generated id. When the answer
 * arrives, it signals the articles service positively for Ok and negatively for any other answer,
 * then finishes with Accepted.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Entities;

namespace SelfCheckout.RemoteManagement.Services.Commands
{
    /// <summary>
    /// Confirms or denies the customer's age from afar while the lane waits for an age verification.
    /// </summary>
    internal class AgeVerificationRemotelyExecutableCommandProvider : AttendantCommandProvider, IRemotelyExecutableAttendantCommandCreator
    {
        public const string AgeVerificationRequiredAlertId = "AgeVerificationRequired";

        private readonly IArticlesService articlesService;
        /// <summary>
        /// Written by the alert subscription and read by CanExecute.
        /// </summary>
        private bool isInState;

        public AgeVerificationRemotelyExecutableCommandProvider(IArticlesService articlesService, IAlertService alertService)
            : base("{8F6E2C1A-3B7D-4E59-9A41-6C2D0B7E5F13}", "Weryfikacja wieku klienta", "AgeVerification")
        {
            this.articlesService = articlesService;
            alertService.Subscribe((AlertChange change) =>
            {
                var required = change.ActiveAlerts.Any(a => a.Type == AgeVerificationRequiredAlertId);
                // Only a change of the flag raises the event, so repeated alert updates with the
                // same outcome do not notify listeners.
                if (isInState != required)
                {
                    isInState = required;
                    canExecuteChanged?.Invoke(this);
                }
            });
        }

        public string CommandId => Id;

        /// <summary>
        /// A fixed name rather than the runtime class name that the base CommandType returns.
        /// </summary>
        public string CommandType => "AgeVerification";

        public string CommandDescription => Description;

        public override bool CanExecute()
        {
            return isInState;
        }

        public override IAttendantCommand CreateCommand()
        {
            return new AgeVerificationCommand(Id, articlesService);
        }

        private class AgeVerificationCommand : IAttendantCommand
        {
            private readonly IArticlesService articlesService;
            /// <summary>
            /// One id per command object, so an answer can be matched to this command's question by
            /// its PosActionId.
            /// </summary>
            private readonly string posActionId = Guid.NewGuid().ToString();

            public string CommandId { get; }

            public AgeVerificationCommand(string commandId, IArticlesService articlesService)
            {
                CommandId = commandId;
                this.articlesService = articlesService;
            }

            public Task<CommandExecutionResult> Start(CommandExecutionContext context)
            {
                return Task.FromResult(new CommandExecutionResult
                {
                    CommandId = CommandId,
                    Result = GeneralOperationResult.Continue,
                    PosAction = new PosAction { PosActionId = posActionId, Type = PosActionType.YesNoQuestion, Msg = "Czy klient jest pełnoletni?" }
                });
            }

            public async Task<CommandExecutionResult> ContinueWith(CommandExecutionContext context)
            {
                // Only Ok confirms the age, and any other result is signalled as a negative
                // verification.
                if (context.PosActionResponse.Result == PosActionResult.Ok)
                    await articlesService.SignalCustomerAgeVerifiedPositively();
                else
                    await articlesService.SignalCustomerAgeVerifiedNegatively();

                return new CommandExecutionResult { CommandId = CommandId, Result = GeneralOperationResult.Accepted };
            }

            public void Abort()
            {
            }
        }
    }
}
