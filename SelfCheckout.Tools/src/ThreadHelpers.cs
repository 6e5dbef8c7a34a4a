/*
 * Logs at debug level whether the calling thread is a background or thread-pool thread, plus its
 * managed ID, prefixed by the caller's label.
 */
namespace SelfCheckout.Tools
{
    using System.Threading;
    using Core.Tools;

    public class ThreadHelpers
    {
        public static void LogThreadInformation(string callerIdentification)
        {
            Thread thread = Thread.CurrentThread;
            
            string logMessage = callerIdentification + " thread information "
                + $"   Background: {thread.IsBackground} "
                + $"   Thread Pool: {thread.IsThreadPoolThread} "
                + $"   Thread ID: {thread.ManagedThreadId} ";

            Log.Instance.LogDebug(logMessage);
        }
    }
}
