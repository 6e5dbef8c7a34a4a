/*
 * Counts the tasks running for a screen; the screen is busy while any runs.
 */
using System.Threading;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// The counter is changed only through Interlocked, so tasks may be added and removed from
    /// different threads.
    /// </summary>
    public class TaskCount : PropertyChangedBase, ITaskCount
    {
        private int count;

        public bool IsExecuting => count > 0;

        /// <summary>
        /// Always equal to IsExecuting.
        /// </summary>
        public bool ShowIsBusy => IsExecuting;

        public void AddTask()
        {
            Interlocked.Increment(ref count);
            Changed();
        }

        public void RemoveTask()
        {
            // A RemoveTask without a matching AddTask would push the count below zero; it is reset
            // to 0 instead. For example, 0 becomes -1, then 0, so IsExecuting stays false.
            if (Interlocked.Decrement(ref count) < 0)
            {
                Interlocked.Exchange(ref count, 0);
            }
            Changed();
        }

        private void Changed()
        {
            NotifyOfPropertyChange(nameof(IsExecuting));
            NotifyOfPropertyChange(nameof(ShowIsBusy));
        }
    }
}
