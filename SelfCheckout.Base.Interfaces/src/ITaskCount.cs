/*
 * Counts running tasks through AddTask and RemoveTask, and exposes flags for whether tasks are
 * executing and whether to show a busy state.
 */
namespace SelfCheckout.Base.Interfaces
{
    public interface ITaskCount
    {
        void AddTask();

        void RemoveTask();

        bool IsExecuting { get; }

        bool ShowIsBusy { get; }
    }
}
