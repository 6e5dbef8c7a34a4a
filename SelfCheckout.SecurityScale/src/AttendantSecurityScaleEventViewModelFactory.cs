/*
 * Builds the attendant view model for one security scale event by double dispatch. The caller
 * first stores the receipt positions, the after-execution callback and whether the event is the
 * latest in the history through the setters, then calls the event's Visit overload, which replaces
 * ViewModel. Each overload decides which attendant commands come with the event. Events that still
 * need a decision get commands from SecurityScaleCommandFactory, but only when they are the last
 * event in the history, so older entries show as read-only history. Outcome events such as
 * accepted, removed, cleared, tare or transaction start and end always get an empty command list.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels;
using SelfCheckout.SecurityScale.ViewModels.Commands;

namespace SelfCheckout.SecurityScale
{
    /// <summary>
    /// Not stateless: values from the setters stay across Visit calls, so a flag set for one event
    /// carries over to the next unless the caller sets it again.
    /// </summary>
    internal class AttendantSecurityScaleEventViewModelFactory : ISecurityScaleEventVisitor
    {
        /// <summary>
        /// Source of the commands; each Visit that offers commands asks it for new instances, one
        /// set per view model built.
        /// </summary>
        private readonly SecurityScaleCommandFactory securityScaleCommandFactory;

        /// <summary>
        /// Result of the most recent Visit. Every overload overwrites it, so read it right after
        /// the Visit it belongs to; it is null until the first Visit.
        /// </summary>
        public AttendantSecurityScaleEventViewModel ViewModel { private set; get; }
        
        /// <summary>
        /// Gate for all commands: while false (the default), every event type yields a view model
        /// with an empty command list. Example: a not-empty event gets a void-transaction command
        /// with true and none with false.
        /// </summary>
        private bool isLastEventHistory;
        /// <summary>
        /// Handed as is to every view model this factory creates; null if the setter was never
        /// called.
        /// </summary>
        private List<ReceiptPosition> receiptPositionsViewModel;
        /// <summary>
        /// Callback passed into each created view model; likewise null until set.
        /// </summary>
        private Action notifyAfterExecutionObserver;

        /// <summary>
        /// These setters only store values; they affect the next Visit, not a ViewModel that was
        /// already built.
        /// </summary>
        public void SetNotifyAfterExecutionObserver(Action observer)
        {
            this.notifyAfterExecutionObserver = observer;
        }

        public void SetIsLastEventHistory(bool isLastEventHistoryValue)
        {
            this.isLastEventHistory = isLastEventHistoryValue;
        }

        public void SetReceiptPositionsViewModel(List<ReceiptPosition> receiptPositions)
        {
            this.receiptPositionsViewModel = receiptPositions;
        }
        
        /// <summary>
        /// A general scale error in the latest entry lets the attendant only confirm the bag scale
        /// weight.
        /// </summary>
        public void Visit(SecurityScaleErrorGeneralEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        /// <summary>
        /// An unknown item in the latest entry offers confirming the weight or interrupting the
        /// pending operation, in that order; the view model receives the list in this order.
        /// </summary>
        public void Visit(SecurityScaleItemNotFoundEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                    this.securityScaleCommandFactory.CreateInterruptPendingOperationCommand()
                }
            );
        }

        /// <summary>
        /// Gets the same two commands as an unknown item.
        /// </summary>
        public void Visit(SecurityScaleItemWeightNotFoundEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                    this.securityScaleCommandFactory.CreateInterruptPendingOperationCommand()
                }
            );
        }

        /// <summary>
        /// A weight outside the expected range also offers confirm or interrupt.
        /// </summary>
        public void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                    this.securityScaleCommandFactory.CreateInterruptPendingOperationCommand()
                }
            );
        }

        /// <summary>
        /// An accepted weight is an outcome, so it never gets commands, even as the latest event.
        /// </summary>
        public void Visit(SecurityScaleItemWeightAcceptedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleItemWeightRejectedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        /// <summary>
        /// Unlike the other open situations, a non-empty scale in the latest entry offers voiding
        /// the transaction instead of confirming the weight.
        /// </summary>
        public void Visit(SecurityScaleNotEmptyEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateVoidTransactionCommand(),
                }
            );
        }

        /// <summary>
        /// An item being added offers confirm or interrupt, like the weight mismatch cases.
        /// </summary>
        public void Visit(SecurityScaleReceiptItemAddingEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                    this.securityScaleCommandFactory.CreateInterruptPendingOperationCommand()
                }
            );
        }

        public void Visit(SecurityScaleReceiptItemAddedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        /// <summary>
        /// An abandoned add offers only confirm, with no interrupt command.
        /// </summary>
        public void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        /// <summary>
        /// Removing items offers confirm only.
        /// </summary>
        public void Visit(SecurityScaleReceiptItemsRemovingEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        public void Visit(SecurityScaleReceiptItemRemovedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }
        
        /// <summary>
        /// Unexpected adds and removes each offer confirm only.
        /// </summary>
        public void Visit(SecurityScaleUnexpectedAddEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        public void Visit(SecurityScaleUnexpectedRemoveEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }

            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        /// <summary>
        /// Ignored unexpected changes never get commands, whatever the history flag says.
        /// </summary>
        public void Visit(SecurityScaleIgnoredUnexpectedAddEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleIgnoredUnexpectedRemoveEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        /// <summary>
        /// An overloaded scale offers confirm only; the overload-risk event further down never gets
        /// commands.
        /// </summary>
        public void Visit(SecurityScaleWeightOverloadedEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        public void Visit(SecurityScaleWeightReconciledEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleErrorNoLightItemEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        /// <summary>
        /// A pending receipt clear offers confirm only; the cleared event never gets commands.
        /// </summary>
        public void Visit(SecurityScaleReceiptClearEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand(),
                }
            );
        }

        public void Visit(SecurityScaleReceiptClearedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleTareEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        /// <summary>
        /// The bag weight is checked before the history flag: a bag within the maximum gets no
        /// commands either way. Example: IsMaxBagWeightExceeded true with isLastEventHistory false
        /// still gives an empty list; only true and true offers confirm or reject.
        /// </summary>
        public void Visit(SecurityScaleCustomerOwnBagEvent @event)
        {
            if (!@event.IsMaxBagWeightExceeded)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>() { 
                    this.securityScaleCommandFactory.CreateConfirmCustomerOwnBagCommand(),
                    this.securityScaleCommandFactory.CreateRejectCustomerOwnBagCommand()
                }
            );
        }

        public void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }
        
        public void Visit(SecurityScaleItemHasLightWeightsEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleItemHasNonLightWeightsEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleWeightOverloadRiskEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleTransactionStartEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        /// <summary>
        /// Only a start with items already on the scale can get a command (confirm); the plain
        /// transaction start never does.
        /// </summary>
        public void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
        {
            if (!this.isLastEventHistory)
            {
                CreateViewModelWithoutAnyCommand(@event);
                return;
            }
            
            this.CreateViewModelWithCommands(
                @event,
                new List<AttendantCommand>()
                {
                    this.securityScaleCommandFactory.CreateConfirmBagScaleWeightCommand()
                }
            );
        }
        
        public void Visit(SecurityScaleTransactionEndEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleItemWeightsRemovedEvent @event)
        {
            this.CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleItemModifyToleranceEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleItemModifyClassificationEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        public void Visit(SecurityScaleItemCreatedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }
        
        public void Visit(SecurityScaleItemWeightCreatedEvent @event)
        {
            CreateViewModelWithoutAnyCommand(@event);
        }

        public AttendantSecurityScaleEventViewModelFactory(SecurityScaleCommandFactory securityScaleCommandFactory)
        {
            this.securityScaleCommandFactory = securityScaleCommandFactory;
        }
        /// <summary>
        /// Builds a new empty list on each call, so view models never share a command list.
        /// </summary>
        private void CreateViewModelWithoutAnyCommand(SecurityScaleEvent @event)
        {
            ViewModel = new AttendantSecurityScaleEventViewModel(
                receiptPositionsViewModel,
                notifyAfterExecutionObserver ,
                new List<AttendantCommand>(),
                @event
            );
        }

        /// <summary>
        /// Passes the commands on exactly as the calling Visit built them.
        /// </summary>
        private void CreateViewModelWithCommands(SecurityScaleEvent @event, IEnumerable<AttendantCommand> commands)
        {
            ViewModel = new AttendantSecurityScaleEventViewModel(
                receiptPositionsViewModel,
                notifyAfterExecutionObserver ,
                commands,
                @event
            );
        }
    }
}
