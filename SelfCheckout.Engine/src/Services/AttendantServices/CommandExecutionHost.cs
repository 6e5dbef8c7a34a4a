/*
 * Wraps one attendant command and runs each of its stages at most once, keyed by POS action id. A
 * repeated call for an id already seen returns the stored result instead of running the command
 * again.
 */
using System;
using System.Collections.Generic;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class CommandExecutionHost
	{
		private readonly IAttendantCommand attendantCommand;
		/// <summary>
		/// The key is the POS action id, or an empty string for the starting stage. The value pairs
		/// the context used with the result it produced.
		/// </summary>
		private readonly Dictionary<string, Tuple<CommandExecutionContext, CommandExecutionResult>> stagesOfExecution = new Dictionary<string, Tuple<CommandExecutionContext, CommandExecutionResult>>();

		public string CommandId => attendantCommand.CommandId;

		public CommandExecutionHost(IAttendantCommand attendantCommand)
		{
			this.attendantCommand = attendantCommand;
		}

		public CommandExecutionResult Execute(CommandExecutionContext context)
		{
			// A missing POS action response maps to the empty key. So a second start request
			// returns the first start's result.
			var actionId = context.PosActionResponse == null
				? string.Empty
				: context.PosActionResponse.PosActionId;

			// The lock covers the lookup, the execution and the insert. Two concurrent calls with
			// the same id therefore cannot both run the command.
			lock (stagesOfExecution)
			{
				Tuple<CommandExecutionContext, CommandExecutionResult> step;
				if (stagesOfExecution.TryGetValue(actionId, out step))
				{
					return step.Item2;
				}

				// The empty key starts the command; any other id continues it from a previous
				// stage.
				var executionResult = string.IsNullOrEmpty(actionId)
					? attendantCommand.Start(context)
					: attendantCommand.ContinueWith(context);

				step = new Tuple<CommandExecutionContext, CommandExecutionResult>(context, executionResult);
				stagesOfExecution.Add(actionId, step);

				return executionResult;
			}
		}
	}
}
