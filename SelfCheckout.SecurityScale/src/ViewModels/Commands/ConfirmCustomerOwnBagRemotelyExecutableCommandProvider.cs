/*
 * Attendant command that confirms a customer's own bag from a remote console. The provider
 * subscribes to scale events and keeps an isInState flag. The flag is true only while the latest
 * event is a customer-own-bag event whose bag is over the maximum weight. CanExecute returns that
 * flag, and a change-notification is raised whenever it flips. CreateCommand builds a command that
 * calls ConfirmCustomerOwnBag on the service and reports Ok.
 */
namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    using System.Reactive.Linq;

    using Interfaces;
    using Interfaces.Entities;

    using Engine.ViewModels.AttendantCommands;

    using Interfaces.Helpers;

    using CashRegister.Entities.PosAction;
    using Events;
    using Engine.Localization;
    using RemoteManagement.Interfaces;
    using RemoteManagement.Interfaces.Entities;
    using RemoteManagement.Services;
    using Interfaces.Events;
    using System;

    using IAttendantCommand = RemoteManagement.Interfaces.IAttendantCommand;

    internal class ConfirmCustomerOwnBagRemotelyExecutableCommandProvider : AttendantCommandProvider, IRemotelyExecutableAttendantCommandCreator
    {
        private readonly ISecurityScaleService securityScaleService;
        private bool isInState;

        private IDisposable securityScaleServiceSubscription;

        /// <summary>
        /// The base receives the command id, a fixed display label and the weight-operations access
        /// right.
        /// </summary>
        public ConfirmCustomerOwnBagRemotelyExecutableCommandProvider(
            ISecurityScaleService securityScaleService)
            : base("{3C0DFBCB-5121-4179-A572-FDF24A3BFDF4}", "Potwierdź torbę klienta", SecurityScaleAccessRights.WeightOperations)
        {
            securityScaleServiceSubscription = securityScaleService.Subscribe((SecurityScaleEvent data) =>
            {
                // A new visitor starts with IsInState false, so any event other than the three it
                // overrides turns the flag off. For example, an over-weight own-bag event makes
                // the flag true, and the next unrelated event makes it false again, raising a
                // notification each time.
                var visitor = new InStateVerifier();

                data.Accept(visitor);

                // Notifications go out only on a real change, not once per event.
                if (isInState != visitor.IsInState)
                {
                    isInState = visitor.IsInState;
                    canExecuteChanged?.Invoke(this);
                }
            });

            this.securityScaleService = securityScaleService;
        }

        public override bool CanExecute()
        {
            // The cached flag is returned, so this reflects the most recent event seen by the
            // subscription.
            return isInState;
        }

        public override IAttendantCommand CreateCommand()
        {
            return new ConfirmCustomerOwnBagRemotelyExecutableCommand(Id, securityScaleService);
        }

        protected static string GetResource(string resourceId)
        {
            // Localization keys are built under the SecurityScale.AttendantCommand prefix.
            return TranslationSource.Instance["SecurityScale.AttendantCommand." + resourceId];
        }

        private class InStateVerifier : SecurityScaleEventNullVisitor
        {
            public bool IsInState { get; private set; }

            public override void Visit(SecurityScaleCustomerOwnBagEvent @event)
            {
                // An own-bag event under the weight limit also sets the flag false.
                IsInState = @event.IsMaxBagWeightExceeded;
            }

            public override void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
            {
                IsInState = false;
            }

            public override void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
            {
                IsInState = false;
            }
        }

        private class ConfirmCustomerOwnBagRemotelyExecutableCommand : BaseAttendantCommand
        {
            private readonly ISecurityScaleService securityScaleService;

            public ConfirmCustomerOwnBagRemotelyExecutableCommand(string commandId, ISecurityScaleService securityScaleService)
                : base(commandId)
            {
                this.securityScaleService = securityScaleService;
            }

            public override CommandExecutionResult Start(CommandExecutionContext context)
            {
                // The result is always Ok, whatever the service does, and it echoes the CommandId
                // from the execution context.
                securityScaleService.ConfirmCustomerOwnBag();

                return new CommandExecutionResult
                           {
                               CommandId = context.CommandId,
                               Result = GeneralOperationResult.Ok
                           };
            }
        }

    }
}
