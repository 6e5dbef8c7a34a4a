/*
 * Runs an attendant command from a context and returns its result.
 */
namespace SelfCheckout.Engine.Services.AttendantServices
{
	public interface ICommandExecutionService
	{
		CommandExecutionResult ExecuteCommand(CommandExecutionContext context);
	}
}
