/*
 * Runs an action asynchronously, optionally tracked by an ITaskCount busy counter.
 */
using System;
using System.Threading.Tasks;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
	public interface ITaskExecutor
	{
		Task ExecuteAsync(Action action, ITaskCount taskCount);
		Task ExecuteAsync(Action action);
	}
}
