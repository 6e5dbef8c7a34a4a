/*
 * Rejection reason codes for attendant commands. Each value equals its constant name without the
 * RejectionReason suffix.
 */
namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class Messages
	{
		public const string OnlyOneOperationAtTheSameTimeAllowedRejectionReason = "OnlyOneOperationAtTheSameTimeAllowed";
		public const string UnknownCommandRejectionReason = "UnknownCommand";
		public const string CommandExecutionStageNotImplementedRejectionReason = "CommandExecutionStageNotImplemented";
		public const string LocalVerificationInProgressRejectionReason = "LocalVerificationInProgress";
	}
}
