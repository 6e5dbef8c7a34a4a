/*
 * Base for single-step attendant commands. Subclasses implement a synchronous Start, while
 * ContinueWith rejects by default and Abort does nothing unless overridden.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Entities;

namespace SelfCheckout.RemoteManagement.Services
{
    /// <summary>
    /// A command that is done in its first step: Start runs it; a further step is rejected.
    /// </summary>
    public abstract class BaseAttendantCommand : IAttendantCommand
    {
        public string CommandId { get; }

        protected BaseAttendantCommand(string commandId)
        {
            CommandId = commandId;
        }

        public abstract CommandExecutionResult Start(CommandExecutionContext context);

        public virtual CommandExecutionResult ContinueWith(CommandExecutionContext context)
        {
            return new CommandExecutionResult { CommandId = CommandId, Result = GeneralOperationResult.Rejected };
        }

        public virtual void Abort()
        {
        }

        /// <summary>
        /// The interface's asynchronous members run the synchronous overrides on the thread pool
        /// through Task.Run. Any exception they throw therefore surfaces when the returned task is
        /// awaited.
        /// </summary>
        Task<CommandExecutionResult> IAttendantCommand.Start(CommandExecutionContext context) => Task.Run(() => Start(context));

        Task<CommandExecutionResult> IAttendantCommand.ContinueWith(CommandExecutionContext context) => Task.Run(() => ContinueWith(context));
    }
}
