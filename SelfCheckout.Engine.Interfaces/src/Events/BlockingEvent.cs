/*
 * Base for events a sender can wait on. GetAwaiter returns one task that completes with true on
 * the first StopAwaiting call. Later calls change nothing, and the task never yields false.
 */
using System.Threading.Tasks;
using Core.Types;

namespace SelfCheckout.Engine.Interfaces.Events
{
   public abstract class BlockingEvent : IEvent
   {
      private readonly TaskCompletionSource<bool> awaiter;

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

      public abstract string EventName { get; }

      public abstract string AdditionalLogInfo { get; }
   }
}
