/*
 * Gives each event a one-shot completion signal. GetAwaiter returns a task that completes with
 * true once StopAwaiting is called. Later calls to StopAwaiting do nothing, because TrySetResult
 * leaves an already completed task untouched.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.Interfaces;


namespace SelfCheckout.Engine.Events
{
    public abstract class BlockingEvent : IEvent
    {
        private readonly TaskCompletionSource<bool> awaiter;
        public abstract string EventName { get; }

        public abstract string AdditionalLogInfo { get; }

        public void StopAwaiting()
        {
            awaiter.TrySetResult(true);
        }

        public Task<bool> GetAwaiter()
        {
            return awaiter.Task;
        }

        protected BlockingEvent()
        {
            awaiter = new TaskCompletionSource<bool>();
        }
    }
}
