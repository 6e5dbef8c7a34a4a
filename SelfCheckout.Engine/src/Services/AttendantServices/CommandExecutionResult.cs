/*
 * Mutable outcome of one command stage: the general result, an optional follow-up POS action and a
 * rejection reason text.
 */
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class CommandExecutionResult
	{
		public string CommandId { get; set; }

		public GeneralOperationResult Result { get; set; }

		/// <summary>
		/// Fully qualified because the property has the same name as its type.
		/// </summary>
		public global::SelfCheckout.CashRegister.Entities.PosAction.PosAction PosAction { get; set; }

		public string RejectionReason { get; set; }
	}
}
