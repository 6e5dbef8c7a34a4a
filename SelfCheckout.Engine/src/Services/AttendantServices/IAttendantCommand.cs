namespace SelfCheckout.Engine.Services.AttendantServices
{
	/// <summary>
	/// Represents an attendant command that can be embedded in the application.
	/// </summary>
	public interface IAttendantCommand
	{
		/// <summary>
		/// Gets the id of this command. It may be considered a unique key for the command.
		/// </summary>
		/// <value>
		/// The command identifier.
		/// </value>
		string CommandId { get; }

		/// <summary>
		/// Starts the command execution.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The result of the execution of the command. See <see cref="CommandExecutionResult"/></returns>
		CommandExecutionResult Start(CommandExecutionContext context);

		/// <summary>
		/// Continues with the command execution.
		/// Usually used after returned result was <see cref="CommandExecutionResult.InProgress"/>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The result of the execution of the command. See <see cref="CommandExecutionResult"/></returns>
		CommandExecutionResult ContinueWith(CommandExecutionContext context);
		
		/// <summary>
		/// Aborts this command.
		/// </summary>
		void Abort();
	}
}
