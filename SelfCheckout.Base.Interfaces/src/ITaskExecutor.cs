/*
 * Runs an action asynchronously as a Task, optionally with an ITaskCount to track it.
 */
using System;
using System.Threading.Tasks;

namespace SelfCheckout.Base.Interfaces
{
    public interface ITaskExecutor
    {
        Task ExecuteAsync(Action action, ITaskCount taskCount);

        Task ExecuteAsync(Action action);

    }
}
