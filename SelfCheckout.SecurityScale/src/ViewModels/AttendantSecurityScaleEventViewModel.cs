/*
 * Wraps each attendant command offered for one security scale event so that running it passes that
 * event and the current receipt positions to the command and then fires a shared callback. The
 * event view model exposes the event, the wrapped commands and a readable error message that it
 * gets by letting the event visit a formatter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels.Commands;

namespace SelfCheckout.SecurityScale.ViewModels
{
    [NavigationTarget(SecurityScaleNavigationTargets.AttendantSecurityScale)]
    internal class AttendantSecurityScaleEventViewModel : Conductor<IScreen>.Collection.AllActive
    {
        /// <summary>
        /// Adapts an AttendantCommand to ICommand. Display name, enabled state and CanExecute are
        /// read from the wrapped command on each call.
        /// </summary>
        public class CommandEndingWithScreenCloseViewModel : ICommand
        {
            private readonly AttendantCommand command;
            private readonly List<ReceiptPosition> receiptPositionsViewModel;
            private readonly Action notifyAfterExecute;
            private readonly SecurityScaleEvent @event;

            public CommandEndingWithScreenCloseViewModel(AttendantCommand command, List<ReceiptPosition> receiptPositionsViewModel, Action notifyAfterExecute, SecurityScaleEvent @event)
            {
                this.command = command;
                this.receiptPositionsViewModel = receiptPositionsViewModel;
                this.notifyAfterExecute = notifyAfterExecute;
                this.@event = @event;
            }

            public string DisplayName => command.DisplayName;

            public event EventHandler CanExecuteChanged;

            public bool IsEnabled => command.IsEnabled;

            public bool CanExecute(object parameter)
            {
                return command.CanExecute(parameter);
            }

            /// <summary>
            /// The parameter is ignored: the command always receives a fresh context built from the
            /// event and receipt positions captured at construction. The callback runs only after
            /// Execute returns, so an exception thrown by the command skips it.
            /// </summary>
            public void Execute(object parameter)
            {
                command.Execute(new SecurityScaleCommandContext
                {
                    AttendantInformation = null,
                    ReceiptPositions = receiptPositionsViewModel,
                    Event = @event
                });
                notifyAfterExecute();
            }
        }

        /// <summary>
        /// One formatter per view model, reused by every read of ErrorMessage.
        /// </summary>
        private readonly SecurityScaleEventAsHumanReadableMessageFormatter errorMessageFormatter = new SecurityScaleEventAsHumanReadableMessageFormatter();
        
        public AttendantSecurityScaleEventViewModel(
            List<ReceiptPosition> receiptPositionsViewModel,
            Action notifyAfterExecute,
            IEnumerable<AttendantCommand> availableCommands,
            SecurityScaleEvent @event)
            : base()
        {
            Event = @event;
            // Every wrapper shares the same receipt list, callback and event, so executing any of
            // them fires the same notification.
            AvailableCommands = new ObservableCollection<CommandEndingWithScreenCloseViewModel>(
                availableCommands.Select(c => new CommandEndingWithScreenCloseViewModel(c, receiptPositionsViewModel, notifyAfterExecute, @event)));
        }
        
        public SecurityScaleEvent Event { get; }
        public string ErrorMessage
        {
            get
            {
                // Visitor step: Accept lets the event call the formatter with its concrete type,
                // and the formatter fills AsHumanReadableMessage. The message is rebuilt on each
                // get.
                Event.Accept(errorMessageFormatter);

                return errorMessageFormatter.AsHumanReadableMessage;
            }
        }
        public ObservableCollection<CommandEndingWithScreenCloseViewModel> AvailableCommands { get; set; }
    }
}
