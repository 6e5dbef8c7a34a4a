/*
 * Runs work off the calling thread; with a task count, the count shows the work as running until
 * it ends, so the screen shows itself busy.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class TaskExecutor : ITaskExecutor
    {
        public async Task ExecuteAsync(Action action, ITaskCount taskCount)
        {
            taskCount.AddTask();
            try
            {
                await Task.Run(action);
            }
            finally
            {
                taskCount.RemoveTask();
            }
        }

        public Task ExecuteAsync(Action action)
        {
            return Task.Run(action);
        }
    }
}
