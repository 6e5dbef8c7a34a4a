using SelfCheckout.RemoteManagement.Interfaces.Entities;
using System.Threading.Tasks;

namespace SelfCheckout.RemoteManagement.Interfaces
{
    /// <summary>
    /// Remotely executable command
    /// </summary>
    public interface IAttendantCommand
    {
        /// <summary>
        /// Id which identifies the command
        /// </summary>
        string CommandId { get; }

        /// <summary>
        /// Begins the execution of the command
        /// </summary>
        Task<CommandExecutionResult> Start(CommandExecutionContext context);

        /// <summary>
        /// Continue the execution of the command with the passed data
        /// </summary>
        Task<CommandExecutionResult> ContinueWith(CommandExecutionContext context);

        void Abort();
    }
}
