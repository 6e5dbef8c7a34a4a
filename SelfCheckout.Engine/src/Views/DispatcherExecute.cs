/*
 * Routes actions onto the WPF application dispatcher through a static, replaceable delegate so
 * code on any thread can run UI work.
 */
using System.Windows;

namespace SelfCheckout.Engine.Views
{
    public static class DispatcherExecute
    {
        private static System.Action<System.Action> execute;
        static DispatcherExecute()
        {
            // The default runs the action inline on the dispatcher thread and queues it otherwise;
            // because the lambda is async, EnsureOnDispatcher returns without waiting for queued
            // work.
            SetExectute(async (action) =>
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    action.Invoke();
                }
                else
                {
                    await Application.Current.Dispatcher.BeginInvoke(action);
                }
            });
        }

        /// <summary>
        /// Replacing the delegate affects every later EnsureOnDispatcher call in the process.
        /// </summary>
        public static void SetExectute(System.Action<System.Action> exeute)
        {
            execute = exeute;
        }

        public static void EnsureOnDispatcher(System.Action action)
        {
            execute.Invoke(action);
        }
    }
}
