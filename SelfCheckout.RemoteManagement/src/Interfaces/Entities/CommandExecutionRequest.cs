/*
 * Settable carrier for a command request: caller Identity, Language, the CommandId to run and a
 * PosActionResponse.
 */
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.RemoteManagement.Interfaces.Entities
{
    public class CommandExecutionRequest
    {
        public Identity Identity { get; set; }
        public Language Language { get; set; }
        public string CommandId { get; set; }
        public PosActionResponse PosActionResponse { get; set; }
    }
}
