/*
 * Runs attendant commands one at a time, keyed by command id. A call with a new id finds the
 * provider of that id, creates its command and keeps it in a host while the command answers
 * Continue, so later calls with the same id resume that command instead of creating another. While
 * a command is pending, a call with any other id is rejected, and an unknown id is rejected as
 * well. A command that finishes or throws is dropped, which frees the service for the next
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.CashRegister.Entities.PosAction;
using SelfCheckout.Engine.ViewModels.AttendantCommands;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class CommandExecutionService : ICommandExecutionService
	{
		private readonly Dictionary<string, CommandExecutionHost> pendingExecutions = new Dictionary<string, CommandExecutionHost>();
		private readonly List<AttendantCommandProvider> attendantCommandProviders;
		private readonly object syncObject = new object();

		public CommandExecutionService(IEnumerable<AttendantCommandProvider> attendantCommandProviders)
		{
			this.attendantCommandProviders = new List<AttendantCommandProvider>(attendantCommandProviders);
		}

		public CommandExecutionResult ExecuteCommand(CommandExecutionContext context)
		{
			CommandExecutionHost commandExecutionHost;
			lock (syncObject)
			{
				if (pendingExecutions.Keys.Any(k => !k.Equals(context.CommandId)))
				{
					return new CommandExecutionResult
					{
						CommandId = context.CommandId,
						Result = GeneralOperationResult.Rejected,
						RejectionReason = Messages.OnlyOneOperationAtTheSameTimeAllowedRejectionReason
					};
				}

				if (!pendingExecutions.TryGetValue(context.CommandId, out commandExecutionHost))
				{
					AttendantCommandProvider provider;

					try
					{
						// First throws when no provider has this id; that exception becomes the
						// unknown-command rejection.
						provider = attendantCommandProviders.First(acp => acp.Id == context.CommandId);
					}
					catch (Exception)
					{
						return new CommandExecutionResult
						{
							CommandId = context.CommandId,
							Result = GeneralOperationResult.Rejected,
							RejectionReason = Messages.UnknownCommandRejectionReason
						};
					}

					commandExecutionHost = new CommandExecutionHost(provider.CreateCommand());
					pendingExecutions.Add(context.CommandId, commandExecutionHost);
				}
			}

			CommandExecutionResult executeResult;
			try
			{
				executeResult = commandExecutionHost.Execute(context);
			}
			catch
			{
				lock (syncObject)
				{
					pendingExecutions.Remove(context.CommandId);
				}
				throw;
			}

			lock (syncObject)
			{
				if (executeResult.Result != GeneralOperationResult.Continue)
				{
					pendingExecutions.Remove(context.CommandId);
				}
			}

			return executeResult;
		}
	}
}
