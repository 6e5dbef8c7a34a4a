/*
 * Closes a screen's wait after a time: when the time runs out while the screen is still active,
 * Completed is set and RunDown raised; a screen deactivated before then stops the timer.
 */
using System;
using System.Threading;
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class CloseTimer : ICloseTimer
    {
        private Timer timer;

        public event EventHandler RunDown;

        public bool Completed { get; set; }

        public void Run(IScreen screen, TimeSpan span)
        {
            Completed = false;
            screen.Deactivated += (s, e) => Stop();
            timer = new Timer(_ =>
            {
                Stop();
                Completed = true;
                RunDown?.Invoke(this, EventArgs.Empty);
            }, null, span, Timeout.InfiniteTimeSpan);
        }

        private void Stop()
        {
            Interlocked.Exchange(ref timer, null)?.Dispose();
        }
    }
}
