/*
 * Immutable input for one stage of an attendant command: the command id, the executing user's
 * credentials, that stage's POS action response and the POS operator id.
 */
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class CommandExecutionContext
	{
		public string CommandId { get; }

		public CommandExecutorContext User { get; }

		/// <summary>
		/// Null for the first stage, which CommandExecutionHost treats as a start rather than a
		/// continuation.
		/// </summary>
		public PosActionResponse PosActionResponse { get; }

		public string PosOperatorId { get; }

		public CommandExecutionContext(
			string commandId, 
			CommandExecutorContext user,
			PosActionResponse posActionResponse, 
			string posOperatorId)
		{
			CommandId = commandId;
			User = user;
			PosActionResponse = posActionResponse;
			PosOperatorId = posOperatorId;
		}
	}
}
