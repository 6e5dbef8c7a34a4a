/*
 * Runs a command from its execution context asynchronously and, as an observable, pushes
 * AttendantCommandChange events to subscribers.
 */
using SelfCheckout.RemoteManagement.Interfaces.Entities;
using SelfCheckout.RemoteManagement.Interfaces.Events;
using System;
using System.Threading.Tasks;

namespace SelfCheckout.RemoteManagement.Interfaces
{
    public interface ICommandExecutionService : IObservable<AttendantCommandChange>
    {
        Task<CommandExecutionResult> ExecuteCommand(CommandExecutionContext context);
    }
}
