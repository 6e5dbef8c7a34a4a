/*
 * Keeps the list of available attendant commands and runs them one command id at a time. A
 * BehaviorSubject holds the providers whose CanExecute is true and is rebuilt whenever a provider
 * signals a change, so a new subscriber gets the current list at once. ExecuteCommand keeps one
 * CommandExecutionHost per running command id. A step without a POS action response starts the
 * command, a step answering a POS action continues it, and the host stays registered while results
 * ask to continue. Each host caches the task of every step by POS action id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Entities;
using SelfCheckout.RemoteManagement.Interfaces.Events;

namespace SelfCheckout.RemoteManagement.Services
{
    /// <summary>
    /// Runs one remote command at a time; a repeated step (same PosActionId) is answered with the result it had.
    /// </summary>
    internal class CommandExecutionService : ICommandExecutionService
    {
        public const string OnlyOneOperationAtTheSameTimeAllowedRejectionReason = "OnlyOneOperationAtTheSameTimeAllowed";
        public const string UnknownCommandRejectionReason = "UnknownCommand";

        private readonly Dictionary<string, CommandExecutionHost> pendingExecutions = new Dictionary<string, CommandExecutionHost>();
        private readonly List<AttendantCommandProvider> attendantCommandProviders;
        private readonly BehaviorSubject<AttendantCommandChange> availableCommands;
        private readonly object syncObject = new object();

        public CommandExecutionService(IEnumerable<AttendantCommandProvider> attendantCommandProviders)
        {
            this.attendantCommandProviders = new List<AttendantCommandProvider>(attendantCommandProviders);
            // Seeded with the list at construction, so the first subscriber receives it
            // immediately.
            availableCommands = new BehaviorSubject<AttendantCommandChange>(CreateChange());
            // A change from any provider rebuilds the whole list by asking every provider again,
            // not only the one that changed.
            this.attendantCommandProviders.ForEach(p => p.CanExecuteChanged += _ => availableCommands.OnNext(CreateChange()));
        }

        private AttendantCommandChange CreateChange()
        {
            return new AttendantCommandChange(attendantCommandProviders.Where(p => p.CanExecute()).ToList());
        }

        public IDisposable Subscribe(IObserver<AttendantCommandChange> observer)
        {
            return availableCommands.Subscribe(observer);
        }

        public async Task<CommandExecutionResult> ExecuteCommand(CommandExecutionContext context)
        {
            CommandExecutionHost commandExecutionHost;
            lock (syncObject)
            {
                // Any registered id other than this one means another command is running, so this
                // call is rejected. The same id passes and reuses its own host.
                if (pendingExecutions.Keys.Any(k => !k.Equals(context.CommandId)))
                {
                    return Rejection(context, OnlyOneOperationAtTheSameTimeAllowedRejectionReason);
                }

                // An unknown id is rejected before anything is registered. A known id gets a new
                // command from its provider, registered under that id.
                if (!pendingExecutions.TryGetValue(context.CommandId, out commandExecutionHost))
                {
                    var provider = attendantCommandProviders.FirstOrDefault(acp => acp.Id == context.CommandId);
                    if (provider == null)
                    {
                        return Rejection(context, UnknownCommandRejectionReason);
                    }

                    commandExecutionHost = new CommandExecutionHost(provider.CreateCommand());
                    pendingExecutions.Add(context.CommandId, commandExecutionHost);
                }
            }

            CommandExecutionResult executeResult;
            try
            {
                // The step runs outside the lock, so other calls are not held up while it
                // executes.
                executeResult = await commandExecutionHost.Execute(context);
            }
            catch
            {
                // A failed step unregisters the command, so a later call can start it afresh, and
                // then the exception is rethrown.
                lock (syncObject)
                {
                    pendingExecutions.Remove(context.CommandId);
                }
                throw;
            }

            lock (syncObject)
            {
                // Only a Continue result keeps the host; Accepted, Rejected or any other result
                // frees the slot for another command.
                if (executeResult.Result != GeneralOperationResult.Continue)
                {
                    pendingExecutions.Remove(context.CommandId);
                }
            }

            return executeResult;
        }

        private static CommandExecutionResult Rejection(CommandExecutionContext context, string reason)
        {
            return new CommandExecutionResult
            {
                CommandId = context.CommandId,
                Result = GeneralOperationResult.Rejected,
                RejectionReason = reason
            };
        }

        private class CommandExecutionHost
        {
            private readonly IAttendantCommand attendantCommand;
            private readonly Dictionary<string, Task<CommandExecutionResult>> stagesOfExecution = new Dictionary<string, Task<CommandExecutionResult>>();

            public CommandExecutionHost(IAttendantCommand attendantCommand)
            {
                this.attendantCommand = attendantCommand;
            }

            public Task<CommandExecutionResult> Execute(CommandExecutionContext context)
            {
                // A call without a response is keyed as empty and starts the command, while a
                // response's PosActionId selects the continuation. For example, Start returns a
                // PosAction with id X, the reply carrying X runs ContinueWith once, and a repeat
                // of that reply gets the same cached task.
                var actionId = context.PosActionResponse?.PosActionId ?? string.Empty;

                // The lock only guards creating and caching a step's task, not awaiting it.
                lock (stagesOfExecution)
                {
                    if (!stagesOfExecution.TryGetValue(actionId, out var step))
                    {
                        step = string.IsNullOrEmpty(actionId) ? attendantCommand.Start(context) : attendantCommand.ContinueWith(context);
                        stagesOfExecution.Add(actionId, step);
                    }

                    return step;
                }
            }
        }
    }
}
