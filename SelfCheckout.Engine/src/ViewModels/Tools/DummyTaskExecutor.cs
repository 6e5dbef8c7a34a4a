/*
 * Runs the work at once on the calling thread (for commands that need no background work).
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class DummyTaskExecutor : ITaskExecutor
    {
        public Task ExecuteAsync(Action action, ITaskCount taskCount)
        {
            return ExecuteAsync(action);
        }

        public Task ExecuteAsync(Action action)
        {
            action();
            return Task.CompletedTask;
        }
    }
}
