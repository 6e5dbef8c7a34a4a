/*
 * Settable outcome of a command step: the command id, a general result, the resulting PosAction
 * and a RejectionReason text.
 */
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.RemoteManagement.Interfaces.Entities
{
    public class CommandExecutionResult
    {
        public string CommandId { get; set; }
        public GeneralOperationResult Result { get; set; }
        public PosAction PosAction { get; set; }
        public string RejectionReason { get; set; }
    }
}
