/*
 * Get-only bundle handed to a command run: command id, the executing user's credentials, an
 * optional PoS action response and the PoS operator id.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.RemoteManagement.Interfaces.Entities
{
    public class CommandExecutionContext
    {
        [NotNull]
        public string CommandId { get; }
        /// <summary>
        /// User to execute the command
        /// </summary>
        [NotNull]
        public CommandExecutorContext User { get; }

        /// <summary>
        /// May be null; callers must check it before reading.
        /// </summary>
        [CanBeNull]
        public PosActionResponse PosActionResponse { get; }

        /// <summary>
        /// Id of the PoS operator
        /// </summary>
        [NotNull]
        public string PosOperatorId { get; }

        /// <summary>
        /// Stores the arguments unchanged; the NotNull marks are not checked here, so null passes
        /// through.
        /// </summary>
        public CommandExecutionContext([NotNull] string commandId, [NotNull] CommandExecutorContext user, [CanBeNull] PosActionResponse posActionResponse, [NotNull] string posOperatorId)
        {
            this.CommandId = commandId;
            this.User = user;
            this.PosActionResponse = posActionResponse;
            this.PosOperatorId = posOperatorId;
        }
    }
}
